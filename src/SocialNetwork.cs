/// <summary>
/// Three networks with explicit values zero to two, pinning each integer mapping.
/// </summary>
public enum SocialNetwork
{
    Instagram = 0,
    YouTube = 1,
    Facebook = 2,
}
