/// <summary>
/// An enum with no members, so only its zero default exists.
/// </summary>
public enum AnimationType
{
}
