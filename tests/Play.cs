using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh save folder, with what the game prints caught, and plays through
/// the start's own scene and commands.
/// </summary>
public abstract class Play : IDisposable
{
    protected const string ChapterList = "ChoiceLevelPanel/Stage Scroll View/Viewport/Content/Stage";
    protected const string StageList = "ChoiceLevelPanel/SectionPanel/Content/StageBtn";
    protected const string QuestionList = "ChoiceLevelPanel/ShowSectionQuestionPanel/Content/Question";
    protected const string Image = "GamePanel/UI/GameImageMask/GameImage";
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play() : this("en-US") { }
    protected Play(string culture)
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid()));
        CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(culture);
        Console.SetOut(output);
    }
    public void Dispose() => Console.SetOut(console);

    protected static UIManager UI => UIManager._instance;
    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Player.Run(command);
    }
    protected static bool Shown(string path) => Player.Find(path) != null;
    protected static string Text(string path) => Any(path).GetComponent<Text>().text;
    protected static string Picture(string path) => Any(path).GetComponent<Image>().sprite?.name;
    /// <summary>The object at a path, shown or not.</summary>
    static GameObject Any(string path)
    {
        string[] parts = path.Split('/', 2);
        return Engine.roots.Where(r => r.name == parts[0]).Select(r => parts.Length == 1 ? r.transform : r.transform.Find(parts[1])).First(t => t != null).gameObject;
    }
    protected int Count(string printed) => output.ToString().Split(printed).Length - 1;

    /// <summary>From the start panel to a question's picture, with its introduction and text closed.</summary>
    protected static void OpenQuestion(int chapter, int stage, int question)
    {
        Do("click StartGamePanel/StartBtn", "click " + ChapterList + chapter, "click " + StageList + stage, "click " + QuestionList + question,
            "click StageStrart/bg/CloseBtn", "click QuestionPanel/bg/ShowTextBG/CloseBtn");
    }

    /// <summary>A tap this far from the current answer, then the answer button and the second it takes.</summary>
    protected static void Answer(float dx = 0, float dy = 0)
    {
        SectionData section = UI.currentSection;
        Do($"tap {540 + section.answer_x + dx} {960 + section.answer_y + dy}", "click " + Image + "/AnswerBtn", "wait 1");
    }

    protected static void Solve()
    {
        Answer();
        Do("click RigthtPanel/CloseBtn", "click SolvePanel/bg/NextBtn", "click StageStrart/bg/CloseBtn", "click QuestionPanel/bg/ShowTextBG/CloseBtn");
    }
}
