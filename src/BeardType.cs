/// <summary>
/// Length of a beard or hair piece. Every piece starts Large ("1" in the task files); the cutting
/// tools turn Large into Small. Short and Big are the other names the tools give the same lengths.
/// </summary>
public enum BeardType
{
    Small = 0,
    Large = 1,
    Short = Small,
    Big = Large
}
