/*
 * Each test gets a new instance, so the constructor first runs out any coroutine an earlier test
 * left waiting, clears the stored prefs, sends console output to a buffer and loads a fresh scene.
 * Tests then call the controllers directly, move the clock with RunFrames, and check the shown
 * objects, the prefs and the printed lines. The clock, the waiting coroutines, the prefs and the
 * console are all static, which is why parallel runs are turned off.
 */
using System;
using System.IO;
using System.Reflection;
using Example;
using Lean.Localization;
using MyLibrary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>One test a job, on the scene as the example loads it.</summary>
	public class JobTests
	{
		/// <summary>
		/// The scene's Shown text while every dialog is hidden.
		/// </summary>
		const string Hidden = "Slider, Text | Value: 0";
		/// <summary>
		/// Ends at rateDialog and a space, so a test appends its bracketed children and the
		/// slider's text.
		/// </summary>
		const string Rate = "Slider, Text, rateDialogOverlay, rateDialog ";
		readonly StringWriter output = new StringWriter();
		readonly Scene scene;
		readonly ConfigController config;

		public JobTests()
		{
			// Ten seconds covers the delays these tests schedule, so a leftover routine cannot
			// fire into this test's buffer or prefs.
			MonoBehaviour.RunFrames(10);
			PlayerPrefs.DeleteAll();
			Console.SetOut(output);
			AdmobConfig admob = new AdmobConfig();
			// Each store's banner id is its own field name, so adunits.banner tells which store
			// was picked.
			foreach (FieldInfo store in typeof(AdmobConfig).GetFields())
			{
				store.SetValue(admob, new MyAdunit { banner = store.Name });
			}
			scene = new Scene(new GameConfig { admob = admob });
			config = scene.Config;
		}

		[Fact]
		public void SetupAdunitPicksTheFirstFlaggedStore()
		{
			AdsController.instance.setupAdunit();
			// With no store flag set, the others unit is used.
			Assert.Equal("others", AdsController.instance.adunits.banner);
			foreach (string store in new[] { "Aptiode", "Mi", "Huawei", "Samsung", "PlayStore", "AmazonApp" })
			{
				typeof(GameConfig).GetField("is" + store).SetValue(config.config, true);
				AdsController.instance.setupAdunit();
				// Flags pile up in this order, so each new one must win over all earlier ones.
				// StartsWith takes the expected start first, so "amazonapp" passes with banner
				// "amazon".
				Assert.StartsWith(AdsController.instance.adunits.banner, store.ToLower());
			}
		}

		[Theory]
		[InlineData(1, 1, "ACCEPTED", "setPersonalizedAds", "True")]
		[InlineData(1, 0, "DENIED", "setNonPersolizedAds", "False")]
		[InlineData(0, 0, "ACCEPTED", "setPersonalizedAds", "True")]
		public void InitAdsPushesConsent(int applicable, int consent, string vungle, string huawei, string mintegral)
		{
			// The last row shows that when GDPR does not apply, a stored consent of 0 still sends
			// the accepting values.
			PlayerPrefs.SetInt(CUtils.KeyGDPRApplicable, applicable);
			PlayerPrefs.SetInt(CUtils.KeyGDPRConsent, consent);
			AdsController.instance.initAds();
			string sent = output.ToString();
			Assert.Contains("Vungle consent " + vungle, sent);
			Assert.Contains("HWAdManagerHolder." + huawei + "()", sent);
			Assert.Contains("MintegralPrivacySettings.setHasUserConsent(" + mintegral + ", ", sent);
		}

		[Fact]
		public void TermsPromptShowsTheDialogOnTopLater()
		{
			config.showTOSPrompt();
			// The dialog must appear between 0.29 and 0.31 seconds, listed last, which means drawn
			// on top.
			MonoBehaviour.RunFrames(0.29f);
			Assert.Equal(Hidden, scene.Shown());
			MonoBehaviour.RunFrames(0.02f);
			Assert.Equal("Slider, Text, termsDialogOverlay, termsDialog | Value: 0", scene.Shown());
			config.AcceptClicked();
			Assert.Equal(Hidden, scene.Shown());
			Assert.Equal(1, PlayerPrefs.GetInt(CUtils.KeyAgreedTOS));
			config.RejectTOS();
			// Quit must be the only line printed in this test.
			Assert.Equal("Quit", output.ToString().Trim());
		}

		[Fact]
		public void TermsAndPrivacyOpenTheirPages()
		{
			config.showTOS();
			config.showPrivacy();
			Assert.Equal("OpenURL http://www.selsavex.com/terms.html\nOpenURL http://www.selsavex.com/privacy.html\n", output.ToString());
		}

		[Fact]
		public void RatePromptShowsAtItsCountsUntilRatedOrAtTheLimit()
		{
			// Counts 1 and 8 fall in 1 through 8, and 16 is a later step, so three prompts are
			// shown and the counter reaches 3.
			foreach ((int count, bool shown) in new[] { (0, false), (1, true), (8, true), (9, false), (12, false), (16, true) })
			{
				config.complete_count = count;
				config.promptRateIfRequired();
				MonoBehaviour.RunFrames(0.29f);
				Assert.False(config.rateDialog.activeSelf);
				MonoBehaviour.RunFrames(0.02f);
				Assert.Equal(shown, config.rateDialog.activeSelf);
				config.CloseRateDialog();
			}
			Assert.Equal(3, PlayerPrefs.GetInt(CUtils.KeyRatePromptCount));
			// With the counter one below the limit of 11, count 32 still shows. The call at 783
			// then meets the limit, and the call at 786 meets the rated flag, so the one second of
			// frames shows nothing.
			PlayerPrefs.SetInt(CUtils.KeyRatePromptCount, 10);
			config.complete_count = 32;
			config.promptRateIfRequired();
			MonoBehaviour.RunFrames(0.3f);
			Assert.True(config.rateDialog.activeSelf);
			config.CloseRateDialog();
			config.promptRateIfRequired();
			PlayerPrefs.SetInt(CUtils.KeyRatePromptCount, 0);
			CUtils.SetRateGame();
			config.promptRateIfRequired();
			MonoBehaviour.RunFrames(1);
			Assert.False(config.rateDialog.activeSelf);
		}

		[Fact]
		public void RateAnswersSwapTheButtonsAndCloseResetsThem()
		{
			config.processCompleteShowRate(0);
			// Zero seconds resumes routines due now without moving the clock.
			MonoBehaviour.RunFrames(0);
			config.RateYesClicked();
			Assert.Equal(Rate + "[rateReviewText, rateReviewButton] | Value: 0", scene.Shown());
			config.RateNoClicked();
			Assert.Equal(Rate + "[rateFeedbackButton] | Value: 0", scene.Shown());
			config.CloseRateDialog();
			Assert.Equal(Hidden, scene.Shown());
			// Reopening shows the first three parts again, proving that closing restored them.
			config.rateDialog.SetActive(true);
			Assert.Equal("Slider, Text, rateDialog [rateEnjoyText, rateYesButton, rateNoButton] | Value: 0", scene.Shown());
		}

		[Fact]
		public void RateAndReviewOpenThisAppsStorePageLaterAndMarkRated()
		{
			foreach (Action open in new Action[] { config.RateApp, config.ReviewApp })
			{
				// Prefs and output are cleared each round, so each action is checked alone.
				PlayerPrefs.DeleteAll();
				output.GetStringBuilder().Clear();
				open();
				// Both the rated flag and the store page must appear between 0.19 and 0.21
				// seconds.
				MonoBehaviour.RunFrames(0.19f);
				Assert.False(CUtils.IsGameRated());
				MonoBehaviour.RunFrames(0.02f);
				Assert.True(CUtils.IsGameRated());
				Assert.Equal("OpenURL market://details?id=" + Application.identifier + "\n", output.ToString());
			}
		}

		[Fact]
		public void FeedbackOpensTheMailAndMarksRated()
		{
			config.SendFeedback();
			Assert.StartsWith("OpenURL mailto:feedback@selsavex.com", output.ToString());
			Assert.True(CUtils.IsGameRated());
		}

		[Fact]
		public void MoreAppsOpensOneOfItsStorePages()
		{
			config.showMoreApp();
			// Either of two store pages passes, as long as exactly one line is printed.
			Assert.Matches(@"^OpenURL market://details\?id=com\.selsavex\.(freegame\.polysphere|paint\.by\.number\.paint4u\.huawei)\n$", output.ToString());
		}

		[Fact]
		public void SliderValueFollowsIntoTheText()
		{
			Assert.Equal("Value: 0", scene.Text.text);
			scene.Slider.value = 2;
			Assert.Equal("Value: 2", scene.Text.text);
			((LeanSliderToArg)scene.Components["LeanSliderToArg"]).LocalizedTextArgs = null;
			scene.Slider.value = 3;
			scene.Slider.gameObject.SendMessage("Awake");
			Assert.Equal("Value: 2", scene.Text.text);
		}
	}
}
