/// <summary>
/// The kind of multiplayer game being joined.
/// </summary>
public enum GameMode {
	CustomMatch
}
