/*
 * Plays the game through Player.Start and the text commands of Play, one xUnit test per job, then
 * reads back panels, texts, pictures, saved values and printed lines. Tests that need a save write
 * PlayerPrefs before Player.Start. Each one then drives clicks, taps, waits, ad results and
 * network state through Do. Play's constructor points GAME_SAVE_DIR at a new folder and captures
 * the console for each test instance, so Count only sees what that test printed. The nested class
 * repeats the setup under a Chinese culture.
 */
using System;
using System.Linq;
using ByteDance.Union;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job, played as a player plays it.</summary>
public class JobTests : Play
{
    /// <summary>
    /// The save is seeded before Player.Start so the start reads it. The assertions show what it
    /// derives from stage 2 section 3: every section of stage 1 and the first two of stage 2 count
    /// as perfect, and the first three of stage 2 are open. The counter reads 6/16, which is four
    /// plus two perfect sections out of sixteen.
    /// </summary>
    [Fact]
    public void StartShowsLabelsAndRestoresTheSavedPosition()
    {
        PlayerPrefs.SetInt("isFirst", 1);
        PlayerPrefs.SetInt(PersonData.maxStageId, 2);
        PlayerPrefs.SetInt(PersonData.maxSectionId, 3);
        PlayerPrefs.SetInt(PersonData.CurrentStageId, 2);
        PlayerPrefs.SetInt(PersonData.CurrentSectionId, 3);
        Player.Start();

        Assert.Equal("Picture Puzzle", Text("StartGamePanel/TitleText"));
        Assert.Equal("Start", Text("StartGamePanel/StartBtn/Text"));
        Assert.False(Shown("ChoiceLevelPanel"));
        // The current position comes back as the seeded stage 2, section 3.
        Assert.Equal((2, 3), (UI.CurrentStageId, UI.CurrentSectionId));
        var stages = UI.jsonDataList[0].stage;
        Assert.All(stages[0].section, s => Assert.True(s.isPrefect));
        Assert.Equal(new[] { true, true, false, false }, stages[1].section.Select(s => s.isPrefect));
        Assert.Equal(new[] { true, true, true, false }, stages[1].section.Select(s => s.isSectionOpen));
        Assert.Equal("6/16", Text("ChoiceLevelPanel/RigthtNum/RightNumText"));
    }

    /// <summary>
    /// Only maxSectionId is seeded, as 2, so locked entries must ignore clicks. Chapter 2 and stage
    /// 2 open nothing, question 3 shows a lock and clicking it opens no GamePanel.
    /// </summary>
    [Fact]
    public void ChoosingGoesThroughUnlockedChaptersStagesAndQuestionsOnly()
    {
        PlayerPrefs.SetInt(PersonData.maxSectionId, 2);
        Player.Start();
        // Clicking the locked chapter 2 still leaves the start panel, but its section panel stays
        // closed and its count reads 0/8.
        Do("click StartGamePanel/StartBtn", "click " + ChapterList + 2);
        Assert.False(Shown("StartGamePanel"));
        Assert.Equal("0/8", Text(ChapterList + "2/NumText"));
        Assert.False(Shown("ChoiceLevelPanel/SectionPanel"));

        // Stage 2 is locked as well, so no question list appears until stage 1 is clicked.
        Do("click " + ChapterList + 1, "click " + StageList + 2);
        Assert.Equal("Living Room", Text(StageList + "1/Text"));
        Assert.False(Shown(QuestionList + 1));

        Do("click " + StageList + 1);
        Assert.False(Shown("ChoiceLevelPanel/Stage Scroll View"));
        Assert.Equal("Key", Text(QuestionList + "2/Conent"));
        Assert.True(Shown(QuestionList + "1/PrefectImage"));
        // With maxSectionId 2, question 1 shows the perfect mark, question 2 is open but unsolved
        // with neither mark, and question 3 is locked.
        Assert.False(Shown(QuestionList + "2/LockImage") || Shown(QuestionList + "2/PrefectImage"));
        Assert.True(Shown(QuestionList + "3/LockImage"));
        Do("click " + QuestionList + 3);
        Assert.False(Shown("GamePanel"));

        // The back button steps one level per click: from questions to the chapter list, then to
        // the start panel.
        Do("click ChoiceLevelPanel/BackBtn");
        Assert.True(Shown(ChapterList + 1));
        Assert.False(Shown(QuestionList + 1));
        Do("click ChoiceLevelPanel/BackBtn");
        Assert.True(Shown("StartGamePanel/StartBtn"));
        Assert.False(Shown("ChoiceLevelPanel"));
    }

    /// <summary>
    /// Answer taps at the current section's answer point plus an offset. An offset of (50, -45),
    /// about 67 units away, counts as right on question 1. An offset of (0, 71) counts as wrong on
    /// question 2.
    /// </summary>
    [Fact]
    public void ATapNearTheAnswerIsRightAndOneFurtherOffIsWrong()
    {
        Player.Start();
        OpenQuestion(1, 1, 1);
        Assert.Equal("Stage1_1", Picture(Image));
        Do("click GamePanel/UI/QuestionBtn");
        Assert.Equal("Where is the cat hiding?", Text("QuestionPanel/bg/ShowTextBG/ShowText/Viewport/Content/QuestionText"));
        Do("click QuestionPanel/bg/ShowTextBG/CloseBtn");

        Answer(50, -45);
        Assert.True(Shown("RigthtPanel"));
        Assert.False(Shown("NotPanel"));
        // Closing the right panel shows the solution, Next moves to question 2 and opens its text,
        // and that text must be closed before the next tap reaches the picture.
        Do("click RigthtPanel/CloseBtn", "click SolvePanel/bg/NextBtn", "click QuestionPanel/bg/ShowTextBG/CloseBtn");
        Answer(0, 71);
        Assert.True(Shown("NotPanel"));
    }

    /// <summary>
    /// Walks chapter 1 to its end. A first solve moves to section 2 and counts 1/16, and solving
    /// question 1 again keeps 1/16. Four sections roll into stage 2, and finishing stage 2 opens
    /// chapter 2's introduction at (2, 1, 1) with 8/16. Six solves in chapter 2 and a restart then
    /// show both chapters read back from the save.
    /// </summary>
    [Fact]
    public void SolvingCountsOnceOpensTheNextSectionStageAndChapterAndARestartKeepsBothChapters()
    {
        Player.Start();
        OpenQuestion(1, 1, 1);
        Answer();
        Do("click RigthtPanel/CloseBtn");
        Assert.Equal("Under the sofa", Text("SolvePanel/bg/AnswerText"));
        Assert.Equal("Answer1_1_1", Picture("SolvePanel/bg/AnswerImage"));
        Do("click SolvePanel/bg/NextBtn");
        // The question panel shows question 2 with no-break spaces between its words, while the
        // log test reads the same question with plain spaces.
        Assert.Equal("Where\u00A0is\u00A0the\u00A0key?", Text("QuestionPanel/bg/ShowTextBG/ShowText/Viewport/Content/QuestionText"));
        Assert.True(UI.currentSection.isSectionOpen);
        Assert.Equal(2, PlayerPrefs.GetInt(PersonData.CurrentSectionId));
        Assert.Equal("1/16", Text("ChoiceLevelPanel/RigthtNum/RightNumText"));

        // Returns to question 1, already solved; solving it again must leave the count at 1/16.
        Do("click QuestionPanel/bg/ShowTextBG/CloseBtn", "click GamePanel/UI/BackBtn", "click " + ChapterList + 1, "click " + StageList + 1, "click " + QuestionList + 1);
        Solve();
        Assert.Equal("1/16", Text("ChoiceLevelPanel/RigthtNum/RightNumText"));
        // After the repeat solve the position is section 2, so three solves finish sections 2 to 4
        // and the next section rolls into stage 2.
        for (int i = 0; i < 3; i++) Solve();
        Assert.Equal(2, UI.CurrentStageId);
        for (int i = 0; i < 3; i++) Solve();
        // The last section of stage 2 is answered by hand rather than with Solve, so chapter 2's
        // introduction stays open for the checks below.
        Answer();
        Do("click RigthtPanel/CloseBtn", "click SolvePanel/bg/NextBtn");
        Assert.Equal("Garden", Text("StageStrart/bg/StageNameText"));
        Assert.Equal("Chapter2", Picture("StageStrart/bg/StageImage"));
        Assert.Equal((2, 1, 1), (UI.CurrentJsonId, UI.CurrentStageId, UI.CurrentSectionId));
        Do("click GamePanel/UI/BackBtn");
        // 8/16: all eight sections of chapter 1 are perfect, and chapter 2's button is enabled.
        Assert.Equal("8/16", Text("ChoiceLevelPanel/RigthtNum/RightNumText"));
        Assert.True(Player.Find(ChapterList + 2).GetComponent<Button>().enabled);

        // Six solves cover chapter 2's stage 1 (four sections) and two sections of stage 2. After
        // the restart this gives 8/8, 6/8 and 14/16, with the first three sections of chapter 2's
        // stage 2 open.
        OpenQuestion(2, 1, 1);
        for (int i = 0; i < 6; i++) Solve();
        Player.Start();
        Do("click StartGamePanel/StartBtn");
        Assert.Equal(("8/8", "6/8", "14/16"), (Text(ChapterList + "1/NumText"), Text(ChapterList + "2/NumText"), Text("ChoiceLevelPanel/RigthtNum/RightNumText")));
        Assert.All(UI.jsonDataList[0].stage[1].section, s => Assert.True(s.isPrefect));
        Assert.Equal(new[] { true, true, true, false }, UI.jsonDataList[1].stage[1].section.Select(s => s.isSectionOpen));
    }

    [Fact]
    public void AWrongAnswerLeadsToTheAnswerByVideo()
    {
        Player.Start();
        OpenQuestion(1, 1, 1);
        Answer(200, 200);
        Do("click NotPanel/CloseBtn");
        Assert.False(Shown("NotPanel"));
        Do("click WrongPanel/bg/AnswerBtn");
        Assert.Equal(1, Count("[unity ads] rewardedVideo: Finished"));
        Assert.Equal("Under the sofa", Text("SolvePanel/bg/AnswerText"));
        Assert.False(Shown("WrongPanel"));
    }

    [Fact]
    public void AHintOpensForAFinishedVideoOnly()
    {
        Player.Start();
        OpenQuestion(1, 1, 1);
        Do("click GamePanel/UI/HintBtn", "ad skip", "click IsHintPanel/bg/IsHintBG/SeeBtn");
        Assert.False(Shown("HintPanel") || UI.currentSection.isHint);

        Do("click GamePanel/UI/HintBtn", "ad fail", "click IsHintPanel/bg/IsHintBG/SeeBtn");
        Assert.Equal("The video failed to load, try again later", Text("TextPanel/Text"));
        Assert.False(Shown("HintPanel"));
        Do("wait 2");
        Assert.False(Shown("TextPanel"));

        Do("net off", "click GamePanel/UI/HintBtn", "click IsHintPanel/bg/IsHintBG/SeeBtn");
        Assert.True(Shown("TextPanel/Text"));
        Assert.False(Shown("HintPanel"));

        Do("net on", "click GamePanel/UI/HintBtn", "click IsHintPanel/bg/IsHintBG/SeeBtn");
        Assert.Equal("Look down low.", Text("HintPanel/bg/HintBg/ShowTextBG/HintText"));
        Assert.True(UI.currentSection.isHint);
        Do("click HintPanel/bg/HintBg/ShowTextBG/CloseBtn", "click GamePanel/UI/HintBtn");
        Assert.True(Shown("HintPanel"));
        Assert.False(Shown("IsHintPanel"));
    }

    public class OnAChineseSystem : Play
    {
        public OnAChineseSystem() : base("zh-CN") { }

        /// <summary>
        /// Six hint-video requests in a row: the counts show the first five go to the pangle reward
        /// video and only the sixth to Unity Ads.
        /// </summary>
        [Fact]
        public void FiveRewardVideosComeFromPangleAndTheSixthFromUnityAds()
        {
            Player.Start();
            // Under zh-CN the start loads the Chinese question texts.
            Assert.Equal("猫藏在哪里？", UI.jsonDataList[0].stage[0].section[0].question);
            for (int i = 0; i < 6; i++)
            {
                // The panel is opened directly so each round starts from IsHintPanel without
                // playing a question.
                UI.OpenPanel(PanelName.IsHintPanel);
                Do("click IsHintPanel/bg/IsHintBG/SeeBtn");
            }
            Assert.Equal(5, Count("[pangle] reward video"));
            Assert.Equal(1, Count("[unity ads]"));
        }
    }

    /// <summary>
    /// One banner is loaded and shown from the ad test panel. Three wrong answers then print one
    /// interstitial call. With isBuy saved as 1 and a restart, three more wrong answers add none,
    /// so the total stays 1.
    /// </summary>
    [Fact]
    public void ABannerKeepsItsOwnSlotAndEveryThirdWrongAnswerShowsAnInterstitialUnlessBought()
    {
        void ThreeWrongAnswers()
        {
            for (int i = 0; i < 3; i++)
            {
                // An offset of (200, 200) counts as wrong, and the two closes return to the
                // picture for the next tap.
                Answer(200, 200);
                Do("click NotPanel/CloseBtn", "click WrongPanel/bg/CloseBtn");
            }
        }
        Player.Start();
        Do("click StartGamePanel/AdTestBtn", "click AdTestPanel/LoadBannerBtn", "click AdTestPanel/ShowBannerBtn", "click AdTestPanel/CloseBtn");
        Assert.Equal(1, Count(".showNativeBannerAd(com.unity3d.player.UnityPlayer.currentActivity, BannerAd("));
        OpenQuestion(1, 1, 1);
        ThreeWrongAnswers();
        Assert.Equal(1, Count(".showNativeIntersititialAd(com.unity3d.player.UnityPlayer.currentActivity, InteractionAdAd("));

        // Written before Player.Start so the restart reads the bought flag.
        PlayerPrefs.SetInt(PersonData.isBuy, 1);
        Player.Start();
        OpenQuestion(1, 1, 1);
        ThreeWrongAnswers();
        Assert.Equal(1, Count(".showNativeIntersititialAd("));
    }

    /// <summary>
    /// Runs the config panel's buttons in turn from inside a question.
    /// </summary>
    [Fact]
    public void SettingsSwitchMusicShareLanguageAndClickMode()
    {
        Player.Start();
        OpenQuestion(1, 1, 1);
        Do("click GamePanel/UI/ConfigBtn", "click ConfigPanel/bg/IsConfigBG/MusicBtn");
        // Music off sets both audio sources to volume 0 and the button to btn_music_off, and the
        // start panel's MusicImage follows; a second click restores volume 1.
        Assert.Equal(("btn_music_off", 0f, 0f), (Picture("ConfigPanel/bg/IsConfigBG/MusicBtn"), UI.audioSource.volume, UI.btnAudio.volume));
        Assert.Equal("btn_music_off", UI.GetObj(PanelName.StartGamePanel).transform.Find("MusicImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Do("click ConfigPanel/bg/IsConfigBG/MusicBtn");
        Assert.Equal(("btn_music_on", 1f, 1f), (Picture("ConfigPanel/bg/IsConfigBG/MusicBtn"), UI.audioSource.volume, UI.btnAudio.volume));

        // Sharing prints one share line and closes the config panel.
        Do("click ConfigPanel/bg/IsConfigBG/ShareBtn");
        Assert.Equal(1, Count("[share] https://"));
        Assert.False(Shown("ConfigPanel"));

        Answer(200, 200);
        // After a wrong answer, a tap at 700 700 leaves a RedPoint on the picture. Switching the
        // click way hides the RedPoint and the answer button and closes the config panel.
        Do("click NotPanel/CloseBtn", "click WrongPanel/bg/CloseBtn", "tap 700 700");
        Assert.True(Shown(Image + "/RedPoint"));
        Do("click GamePanel/UI/ConfigBtn", "click ConfigPanel/bg/IsConfigBG/ClickWayBtn");
        Assert.False(Shown(Image + "/RedPoint") || Shown(Image + "/AnswerBtn") || Shown("ConfigPanel"));

        // Choosing Chinese returns to the start panel with Chinese texts and reloads the section
        // names, so GamePanel is no longer shown.
        Do("click GamePanel/UI/ConfigBtn", "click ConfigPanel/bg/IsConfigBG/CnBtn");
        Assert.Equal("看图找答案", Text("StartGamePanel/TitleText"));
        Assert.Equal("猫", UI.currentStage.section[0].sectionName);
        Assert.False(Shown("GamePanel"));
    }

    /// <summary>
    /// Buying from the hint panel shows a spinner, and nothing reaches the store log until a second
    /// passes. Without approval the store answers not paid, both panels close and isBuy stays 0.
    /// </summary>
    [Fact]
    public void TheStoreAnswersUnpaidUnlessATestCompletesThePurchase()
    {
        Player.Start();
        OpenQuestion(1, 1, 1);
        Do("click GamePanel/UI/HintBtn", "click IsHintPanel/bg/IsHintBG/BuyBtn");
        Assert.True(Shown("WaitPanel/Spinner"));
        Assert.Equal(0, Count("[store]"));
        Do("wait 1");
        Assert.Equal(1, Count("[store] remove_ads: not paid"));
        Assert.False(Shown("WaitPanel") || Shown("HintPanel"));
        Assert.Equal(0, UI.isBuy);

        // Approving remove_ads makes the next purchase complete: isBuy is saved as 1 and the hint
        // opens.
        Store.Approve("remove_ads");
        Do("click IsHintPanel/bg/IsHintBG/BuyBtn", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt(PersonData.isBuy));
        Assert.Equal("Look down low.", Text("HintPanel/bg/HintBg/ShowTextBG/HintText"));
    }

    [Fact]
    public void TheLogFollowsTheCurrentSection()
    {
        Player.Start();
        OpenQuestion(1, 1, 1);
        Solve();
        Do("click GamePanel/UI/LogBtn");
        Transform content = Player.Find("LogPanel/bg/ShowTextBG/Content").transform;
        // Collects the texts of the active, non-empty log children in order. The solved question 1
        // carries its answer in brackets; the current question 2 has none.
        var shown = Enumerable.Range(0, content.childCount).Select(content.GetChild)
            .Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<Text>().text).Where(t => t != "").ToArray();
        Assert.Equal(new[] { "1:Cat Where is the cat hiding?\n（Under the sofa）\n", "2:Key Where is the key?" }, shown);
    }

    /// <summary>
    /// Four clicks open the store page once. After a restart in the same save folder, a further
    /// review click prints no second open url and leaves ReviewPanel closed.
    /// </summary>
    [Fact]
    public void TheStorePageOpensOnceAlsoAfterARestart()
    {
        Player.Start();
        Do("click StartGamePanel/ReviewBtn", "click ReviewPanel/bg/ReviewBtn", "click StartGamePanel/ReviewBtn", "click ReviewPanel/bg/ReviewBtn");
        Player.Start();
        Do("click StartGamePanel/ReviewBtn", "click ReviewPanel/bg/ReviewBtn");
        Assert.Equal(1, Count("[open url]"));
        Assert.False(Shown("ReviewPanel"));
    }

    /// <summary>
    /// With the network off, the notice is still absent after 9 seconds and shown after 11. With
    /// isBuy saved as 1 it stays absent after 11.
    /// </summary>
    [Fact]
    public void TheOfflineNoticeShowsAfterTheCheckButNeverToABuyer()
    {
        Player.Start();
        Do("net off", "wait 9");
        Assert.False(Shown("NotNetStart/NotNet"));
        Do("wait 2");
        Assert.True(Shown("NotNetStart/NotNet"));

        PlayerPrefs.SetInt(PersonData.isBuy, 1);
        Player.Start();
        Do("net off", "wait 11");
        Assert.False(Shown("NotNetStart/NotNet"));
    }

    /// <summary>
    /// At scale 1 a drag leaves the picture at zero. A pinch from 200 to 400 gives scale 2.5. Drags
    /// then move it by their full deltas: +300 in x, then (-500, -600) to reach (-200, -600).
    /// Pinching to 300 leaves scale 1.5 at (0, -200), and pinching to 100 returns scale 1 at the
    /// origin.
    /// </summary>
    [Fact]
    public void ThePicturePinchesAndPansWithinItsLimits()
    {
        Player.Start();
        OpenQuestion(1, 1, 1);
        Transform picture = Player.Find(Image).transform;
        Do("drag 600 900 900 900");
        Assert.Equal(Vector3.zero, picture.localPosition);
        Do("pinch 200 400");
        Assert.Equal(2.5f, picture.localScale.x, 3);
        Do("drag 600 900 900 900");
        Assert.Equal(300, picture.localPosition.x, 1);
        Do("drag 600 900 100 300");
        Assert.Equal((-200f, -600f), (picture.localPosition.x, picture.localPosition.y));
        Do("pinch 400 300");
        Assert.Equal((1.5, 0, -200), (Math.Round(picture.localScale.x, 3), Math.Round(picture.localPosition.x), Math.Round(picture.localPosition.y)));
        Do("pinch 300 100");
        Assert.Equal((1f, 0f, 0f), (picture.localScale.x, picture.localPosition.x, picture.localPosition.y));
    }

    /// <summary>
    /// After one solve the saved section is 2, and the D key must leave it at 2.
    /// </summary>
    [Fact]
    public void TheDKeyLeavesThePlayersSave()
    {
        Player.Start();
        OpenQuestion(1, 1, 1);
        Solve();
        Do("key D");
        Assert.Equal(2, PlayerPrefs.GetInt(PersonData.CurrentSectionId));
    }
}
