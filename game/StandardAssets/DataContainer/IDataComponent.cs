namespace StandardAssets.DataContainer
{
	/// <summary>
	/// Marker of the components that a data container saves.
	/// </summary>
	public interface IDataComponent
	{
	}
}
