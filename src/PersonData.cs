/*
 * PlayerPrefs key names for save data, all sharing one prefix; IAPManager stores the purchase flag
 * under isBuy.
 */
using UnityEngine;

/// <summary>
/// 存储
/// </summary>
public class PersonData
{
    /// <summary>
    /// Changing any of these strings makes values saved under the old key unreadable.
    /// </summary>
    public const string maxJsonId = "ZTAFXC6maxJsonId";   //存储当前游戏存档最大关卡ID
    public const string maxStageId = "ZTAFXC6maxStageId";   //存储当前游戏存档最大关卡ID
    public const string maxSectionId = "ZTAFXC6maxSectionId";   //存储当前游戏存档最大小节ID
    public const string CurrentJsonId = "ZTAFXC6JsonId";
    public const string CurrentStageId = "ZTAFXC6StageId";
    public const string CurrentSectionId = "ZTAFXC6SectionId";
    public const string isBuy = "ZTAFXC6isBuy";
    public const string isShow = "ZTAFXC6isShow";
    public const string lastMaxStageId = "ZTAFXC6lastMaxStageId";   //存储当前游戏存档最大关卡ID
    public const string lastMaxSectionId = "ZTAFXC6lastMaxSectionId";   //存储当前游戏存档最大小节ID
}
