/*
 * Holds the game config and drives the terms-of-service and rate-the-app dialogs, plus the store
 * and web links. Other classes reach it through the static instance set in Awake and the Config
 * shortcut. The rate dialog works as a small state machine: resetRatePrompt shows the yes/no
 * question, RateYesClicked swaps to the review choice and RateNoClicked to feedback, and
 * CloseRateDialog hides everything and resets it for next time. promptRateIfRequired decides from
 * complete_count whether to open the dialog, and each opening bumps a prompt counter through
 * CUtils.
 */
using MyLibrary;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MyLibrary
{
    public class ConfigController : MonoBehaviour
    {
        /// <summary>
        /// Completion count read by promptRateIfRequired; nothing in this class changes it.
        /// </summary>
        public int complete_count = 0;
        public GameConfig config;
        [Header(" TOS")]
        public GameObject rateDialog;
        [Header(" TOS")]
        public GameObject termsDialog;
        [Header(" TOS")]
        public GameObject termsDialogOverlay;
        [Header(" TOS")]
        public GameObject rateDialogOverlay;
        [Header(" TOS")]
        public GameObject rewardDialog;
        public GameObject gdprScreen;
        public GameObject rateYesButton;
        public GameObject rateNoButton;

        public GameObject rateReviewButton;
        public GameObject rateFeedbackButton;

        public GameObject rateReviewText;
        public GameObject rateEnjoyText;

        public static ConfigController instance;

        /// <summary>
        /// Throws NullReferenceException if read before any instance's Awake has set instance.
        /// </summary>
        public static GameConfig Config { get { return instance.config; } }

        public string KeyPref { get { return "game_config"; } }

        void Awake()
        {
            instance = this;
        }


        public void showTOSPrompt()
        {
            // The dialog is shown in the callback handed to Timer.Schedule with 0.3, not during
            // this call; the overlay goes last first and the dialog after it, so the dialog ends
            // up as the last sibling and draws above the overlay.
            Timer.Schedule(this, 0.3f, () =>
            {
                termsDialogOverlay.SetActive(true);
                termsDialogOverlay.transform.SetAsLastSibling();
                termsDialog.SetActive(true);
                termsDialog.transform.SetAsLastSibling();
            });
        }

        public void RejectTOS()
        {
            // Refusing the terms ends the app; Application.Quit is ignored in the Unity editor.
            Application.Quit();
        }

        public void CloseTOSDialog()
        {
            termsDialogOverlay.SetActive(false);
            termsDialog.SetActive(false);
        }

        public void SendFeedback()
        {
            CUtils.SendFeedback();
            CUtils.SetRateGame();
        }

        public void RateYesClicked()
        {
            rateNoButton.SetActive(false);
            rateYesButton.SetActive(false);
            rateEnjoyText.SetActive(false);
            rateReviewText.SetActive(true);
            rateReviewButton.SetActive(true);
            rateFeedbackButton.SetActive(false);
        }

        public void RateNoClicked()
        {
            rateNoButton.SetActive(false);
            rateYesButton.SetActive(false);
            rateEnjoyText.SetActive(false);
            rateReviewText.SetActive(false);
            rateReviewButton.SetActive(false);
            rateFeedbackButton.SetActive(true);
        }

        public void resetRatePrompt()
        {
            rateNoButton.SetActive(true);
            rateYesButton.SetActive(true);
            rateEnjoyText.SetActive(true);
            rateReviewText.SetActive(false);
            rateReviewButton.SetActive(false);
            rateFeedbackButton.SetActive(false);
        }

  

        public void RateApp()
        {
            Timer.Schedule(this, 0.2f, () =>
            {
                CUtils.OpenStore();
                CUtils.SetRateGame();
            });
        }

        public void ReviewApp()
        {
            Timer.Schedule(this, 0.2f, () =>
            {
                CUtils.OpenStore();
                CUtils.SetRateGame();
            });
        }

        public void CloseRateDialog()
        {
            rateDialogOverlay.SetActive(false);
            // Resetting before hiding means the next opening starts at the yes/no question even if
            // a branch was chosen.
            resetRatePrompt();
            rateDialog.SetActive(false);
        }

        // more app control
        public void showMoreApp()
        {
            // Range with int arguments excludes the upper bound, so ind is 0, 1 or 2, one per
            // case.
            int ind = UnityEngine.Random.Range(0, 3);
            switch (ind)
            {
                case 0:
                    CUtils.OpenStore("com.selsavex.freegame.polysphere");
                    break;
                case 1:
                    CUtils.OpenStore("com.selsavex.paint.by.number.paint4u.huawei");
                    break;
                case 2:
                    CUtils.OpenStore("com.selsavex.paint.by.number.paint4u.huawei");
                    break;
            }
        }

        public void showTOS()
        {
            Application.OpenURL("http://www.selsavex.com/terms.html");
        }

        public void showPrivacy()
        {
            Application.OpenURL("http://www.selsavex.com/privacy.html");
        }

        public void AcceptClicked()
        {
            CloseTOSDialog();
            CUtils.SetAgreedTOS();
            // Writes pending PlayerPrefs changes to disk now instead of waiting for a normal quit.
            PlayerPrefs.Save();

        }

        public void processCompleteShowRate(float delay)
        {
            Timer.Schedule(this, delay, () =>
            {
                rateDialogOverlay.SetActive(true);
                rateDialogOverlay.transform.SetAsLastSibling();
                rateDialog.SetActive(true);
                rateDialog.transform.SetAsLastSibling();

                // Counted when the dialog actually appears, not when it is requested.
                CUtils.addRatePromptCount();
            });
        }

        public void promptRateIfRequired()
        {
            // Worked cases with the game unrated and under the prompt cap: counts 1 to 8 prompt
            // every time, 9 to 11 never, and above 11 only multiples of 8, so 12 gives 12 % 8 = 4
            // and no prompt while 16 and 24 prompt; zero never prompts.
            if (complete_count > 0)
            {
                if (!CUtils.IsGameRated() && !CUtils.IsPromptRateMax())
                {
                    if (complete_count > 8)
                    {
                        if (complete_count > 11 && (complete_count % 8) == 0)
                        {
                            processCompleteShowRate(0.3f);
                        }
                    }
                    else
                    {
                        processCompleteShowRate(0.3f);
                    }
                }
            }
        }

    } // class ConfigController

} // namespace 
