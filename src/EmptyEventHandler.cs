/// <summary>
/// An event with no arguments, such as CustomResourcesManager's scene, pause and resume events.
/// </summary>
public delegate void EmptyEventHandler();
