/// <summary>
/// Chat channels. SocialFrame sends 2 for the nearby (current scene) channel.
/// </summary>
public enum TalkEvent
{
    Current = 2
}
