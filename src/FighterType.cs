/// <summary>
/// The kind of a fighter, set on its prefab.
/// </summary>
public enum FighterType {
	Melee,
	Magic
}
