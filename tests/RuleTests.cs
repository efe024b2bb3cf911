/*
 * Checks the rules the jobs rest on. It sets UIManager's position properties directly, calls its
 * lookups and the chapter-over check, counts interstitial calls and maps ad enums to Android
 * numbers. DataTests needs no game start: it parses stage files and the stage config through
 * GameDataManager, saves and reloads a file with GameTool, and reads a language file through
 * LocalizationManager.
 */
using System;
using System.IO;
using System.Linq;
using ByteDance.Union;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, where a fault would hide.</summary>
public class RuleTests : Play
{
    /// <summary>
    /// Setting section 5 in a four-section stage rolls to stage 2 section 1, raises the maxima to
    /// (2, 1), opens that stage and shows its introduction. Setting an earlier position afterwards,
    /// stage 1 section 4, leaves the maxima as they were.
    /// </summary>
    [Fact]
    public void TheFifthSectionRollsIntoTheNextStageAndOnlyTheFurthestStageRaisesTheMaxima()
    {
        Player.Start();
        // On the furthest stage, assigning a section alone raises maxSectionId to 3.
        UI.CurrentSectionId = 3;
        Assert.Equal(3, UI.maxSectionId);
        UI.CurrentSectionId = 5;
        Assert.Equal((1, 2, 1), (UI.CurrentJsonId, UI.CurrentStageId, UI.CurrentSectionId));
        Assert.Equal((2, 1), (UI.maxStageId, UI.maxSectionId));
        Assert.True(UI.currentStage.isStageOpen && UI.currentStage.section[0].isSectionOpen);
        Assert.Equal("Kitchen", Text("StageStrart/bg/StageNameText"));
        Assert.True(Shown("StageStrart"));

        UI.CurrentStageId = 1;
        UI.CurrentSectionId = 4;
        Assert.Equal((2, 1), (UI.maxStageId, UI.maxSectionId));
    }

    /// <summary>
    /// Chapter 1 has two stages, so stage 3 becomes chapter 2 stage 1 and shows chapter 2's
    /// picture; the maxima then read (2, 2, 2).
    /// </summary>
    [Fact]
    public void AStagePastTheChapterMovesToTheNextChapterAndKeepsTheFirstChaptersFurthestStage()
    {
        Player.Start();
        UI.CurrentStageId = 2;
        UI.CurrentStageId = 3;
        Assert.Equal((2, 1), (UI.CurrentJsonId, UI.CurrentStageId));
        Assert.Equal((2, 2, 2), (UI.maxJsonId, UI.maxStageId, UI.maxSectionId));
        Assert.Equal("Garden", UI.currentStage.stageName);
        Assert.Equal("Chapter2", Picture("StageStrart/bg/StageImage"));
    }

    /// <summary>
    /// Unknown ids return empty data rather than throwing: chapter 3 has a null stage list, and
    /// stage 9 and its section read id 0.
    /// </summary>
    [Fact]
    public void LookupsOfMissingIdsGiveEmptyData()
    {
        Player.Start();
        Assert.Null(UI.GetJsonInfo(3).stage);
        Assert.Equal(0, UI.GetStage(9, 1).stageId);
        Assert.Equal(0, UI.GetSection(9, 1, 1).sectionId);
    }

    /// <summary>
    /// Starts false, OpenOverOne makes it true, and clearing a single isPrefect makes it false
    /// again.
    /// </summary>
    [Fact]
    public void TheFirstChapterIsOverOnlyWhenEveryStageIsOpenAndEverySectionPerfect()
    {
        Player.Start();
        Assert.False(UI.isOverOne());
        UI.OpenOverOne();
        Assert.True(UI.isOverOne());
        UI.jsonDataList[0].stage[1].section[3].isPrefect = false;
        Assert.False(UI.isOverOne());
    }

    /// <summary>
    /// With maxJsonId 2, both chapters take the stage and section maxima and get the same pattern:
    /// stage 1 all perfect, stage 2 with two perfect sections and three open.
    /// </summary>
    [Fact]
    public void ASecondChapterSaveOpensBothChaptersFromTheirOwnMaxima()
    {
        PlayerPrefs.SetInt(PersonData.maxJsonId, 2);
        PlayerPrefs.SetInt(PersonData.maxStageId, 2);
        PlayerPrefs.SetInt(PersonData.maxSectionId, 3);
        Player.Start();
        foreach (JsonData json in UI.jsonDataList)
        {
            Assert.All(json.stage[0].section, s => Assert.True(s.isPrefect));
            Assert.Equal(new[] { true, true, false, false }, json.stage[1].section.Select(s => s.isPrefect));
            Assert.Equal(new[] { true, true, true, false }, json.stage[1].section.Select(s => s.isSectionOpen));
        }
    }

    /// <summary>
    /// A hint video watched on question 1 must not mark question 2. After a solve, a wrong answer
    /// and the answer video open SolvePanel for section 2 with isHint still false.
    /// </summary>
    [Fact]
    public void AFinishedHintVideoLeavesTheNextSectionsHintLockedForItsAnswerVideo()
    {
        Player.Start();
        OpenQuestion(1, 1, 1);
        Do("click GamePanel/UI/HintBtn", "click IsHintPanel/bg/IsHintBG/SeeBtn", "click HintPanel/bg/HintBg/ShowTextBG/CloseBtn");
        Solve();
        Answer(200, 200);
        Do("click NotPanel/CloseBtn", "click WrongPanel/bg/AnswerBtn");
        Assert.Equal(2, UI.currentSection.sectionId);
        Assert.True(Shown("SolvePanel"));
        Assert.False(UI.currentSection.isHint || Shown("HintPanel"));
    }

    [Fact]
    public void TheInterstitialCounterShowsOnEveryThirdCall()
    {
        Player.Start();
        AdmobInterface ads = AdmobInterface.instance;
        // Reset so the counter starts from a known value.
        ads.AdOnFial = 0;
        ads.ShowInterstitialIE();
        ads.ShowInterstitialIE();
        // Starting at 0, two calls show nothing and leave 2; the third shows one interstitial and
        // resets to 0.
        Assert.Equal((0, 2), (Count(".showNativeIntersititialAd("), ads.AdOnFial));
        ads.ShowInterstitialIE();
        Assert.Equal((1, 0), (Count(".showNativeIntersititialAd("), ads.AdOnFial));
    }

    [Fact]
    public void AdSlotTypesAndOrientationsMapToTheirAndroidNumbers()
    {
        var types = new[] { AdSlotType.Banner, AdSlotType.InteractionAd, AdSlotType.Splash, AdSlotType.CachedSplash, AdSlotType.Feed, AdSlotType.RewardVideo, AdSlotType.FullScreenVideo, AdSlotType.DrawFeed };
        // Each listed slot type has its Android number (RewardVideo is 7, after Feed's 5), and any
        // unknown value throws NotSupportedException for both enums.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 7, 8, 9 }, types.Select(t => t.ToAndroid()));
        Assert.Equal((1, 2), (AdOrientation.Vertical.ToAndroid(), AdOrientation.Horizontal.ToAndroid()));
        Assert.Throws<NotSupportedException>(() => ((AdSlotType)99).ToAndroid());
        Assert.Throws<NotSupportedException>(() => ((AdOrientation)99).ToAndroid());
    }
}

/// <summary>Reading the game's data: stage files, the stage config, saved files and language files.</summary>
public class DataTests
{
    /// <summary>
    /// Reads a data file relative to Application.streamingAssetsPath.
    /// </summary>
    static string Asset(string file) => File.ReadAllText(Path.Combine(Application.streamingAssetsPath, file));

    /// <summary>
    /// UpdateData returns 1 and adds a chapter for each parsed file. Unknown fields are ignored and
    /// missing ones stay default, such as the null stageName. Empty or null input returns 0 and
    /// adds nothing, which leaves two chapters.
    /// </summary>
    [Fact]
    public void StageFilesAndTheConfigParseByFieldNameAndEmptyInputGivesZero()
    {
        var data = new GameDataManager();
        Assert.Equal(1, data.UpdateData(Asset("En/Chapter1.json")));
        Assert.Equal(1, data.UpdateData("{\"stage\":[{\"stageId\":2,\"unknown\":1,\"section\":[{\"sectionId\":1}]}]}"));
        SectionData book = data.jsonDataList[0].stage[0].section[3];
        Assert.Equal(("Book", -350, 150), (book.sectionName, book.answer_x, book.answer_y));
        Assert.Equal("Answer1_2_4.png", data.jsonDataList[0].stage[1].section[3].answer_image);
        Assert.Null(data.jsonDataList[1].stage[0].stageName);
        Assert.Equal(1, data.UpdateStageNum(Asset("StageConfig.json")));
        Assert.Equal((2, "En/Chapter2.json", 2), (data.stageConfig.stageNum, data.stageConfig.stage[1].EnStagePath, data.stageConfig.stage[1].sectionNum));
        Assert.Equal((0, 0, 0), (data.UpdateData(""), data.UpdateData(null), data.UpdateStageNum("")));
        Assert.Equal(2, data.jsonDataList.Count);
    }

    /// <summary>
    /// A second Save to the same path replaces the first file, so sectionNum reads 0 and not 4.
    /// </summary>
    [Fact]
    public void GameToolSavesAFileAndReadsItBack()
    {
        string path = Path.Combine(Path.GetTempPath(), "game-tool-" + Guid.NewGuid() + ".json");
        GameTool.Save(path, new UseStageData { stageId = 1, sectionNum = 4 });
        GameTool.Save(path, new UseStageData { stageId = 2, CnStagePath = "Cn/Chapter2.json" });
        UseStageData read = GameTool.GetData<UseStageData>(path);
        Assert.Equal((2, "Cn/Chapter2.json", 0), (read.stageId, read.CnStagePath, read.sectionNum));
    }

    /// <summary>
    /// The first value of a duplicated key wins. A line without '=' is skipped, so its lookup gives
    /// null. For "sub=a=b" the value read is "a".
    /// </summary>
    [Fact]
    public void LanguageFilesKeepTheFirstValueOfAKeyAndSkipLinesWithoutEquals()
    {
        string file = Path.Combine(Path.GetTempPath(), "game-lang-" + Guid.NewGuid() + ".txt");
        File.WriteAllText(file, "title=One\nno value here\nsub=a=b\ntitle=Two\n");
        // The language is a path relative to streamingAssetsPath.
        var localization = new LocalizationManager { language = Path.GetRelativePath(Application.streamingAssetsPath, file) };
        var read = localization.Read();
        // Read is an enumerator, drained fully before any lookup.
        while (read.MoveNext()) { }
        Assert.Equal(("One", "a", null), (localization.GetValue("title"), localization.GetValue("sub"), localization.GetValue("no value here")));
    }
}
