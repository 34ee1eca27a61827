/// <summary>
/// Game-wide enums for audio on or off, cartoon playback, formation and role actions, guide steps,
/// move modes and menu option kinds; most use Null as the zero default.
/// </summary>
public enum AudioEffectType
{
    Open = 0,
    Close = 1,
}

public enum CartoonPlay
{
    Null = 0,
    Playing = 1,
}

public enum FormationType
{
    Null = 0,
    Move = 1,
    Attack = 2,
    Victory = 3,
}

public enum GuideType
{
    Null = 0,
    Resource = 1,
    Task_1 = 2,
    Task_2 = 3,
    Quarmaster = 4,
    Soldier = 5,
}

public enum MoveState
{
    Null = 0,
    TexMove = -1,
    PrefMove = 1,
    AllMove = 2,
}

public enum OptionType
{
    Null = 0,
    Task = 1,
    Quartermaster = 2,
    AttackCity = 3,
    Soldier = 4,
    Skill = 5,
    Technology = 6,
}

public enum RoleState
{
    Null = 0,
    Move = 1,
    Attack = 2,
    Victory = 3,
}

/// <summary>
/// The five sound types, as Config.AudioContext builds them by number.
/// </summary>
public enum AudioType
{
    Menu = 0,
    Button = 1,
    GradeUp = 2,
    Walk = 3,
    Beat = 4,
}
