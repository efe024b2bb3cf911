/// <summary>
/// Names of the registered panels; UIManager.GetObj matches a panel's GameObject name against them.
/// </summary>
public enum PanelName
{
    SectionPanel,
    ShowSectionQuestionPanel,
    StartGamePanel,
    ChoiceLevelPanel,
    ConfigPanel,
    RigthtPanel,
    NotPanel,
    WrongPanel,
    HintPanel,
    IsHintPanel,
    QuestionPanel,
    GamePanel,
    StageStrart,
    SolvePanel
}
