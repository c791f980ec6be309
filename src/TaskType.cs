/// <summary>
/// The kinds of task a level holds; the names are also the default gameplay scene names, and the
/// values index the task lists of LevelTask and TaskComplete.
/// </summary>
public enum TaskType
{
    BeardCut,
    HairCut,
    BeardWash
}
