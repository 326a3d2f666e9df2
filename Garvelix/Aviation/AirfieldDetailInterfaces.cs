namespace Garvelix.Aviation
{
	/// <summary>An airfield detail with a ground surface.</summary>
	public interface IAirfieldDetailSurface
	{
		AirfieldSurfaceType Surface { get; }
	}

	/// <summary>An airfield detail with a border.</summary>
	public interface IAirfieldDetailBorder
	{
		AirfieldBorderType Border { get; }
	}

	/// <summary>An airfield detail that carries text.</summary>
	public interface IAirfieldDetailText
	{
		string Text { get; }
	}
}
