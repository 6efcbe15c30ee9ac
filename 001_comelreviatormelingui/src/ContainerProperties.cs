namespace com.elrevia.tormelin.gui
{
/// <summary>
/// What a LayoutEngine keeps for one container: whether the engine lays it out. Engines extend it
/// with their own per-container values.
/// </summary>
public class ContainerProperties
{
	public bool enabled;

	public ContainerProperties(LayoutEngine engine)
	{
	}
}
}
