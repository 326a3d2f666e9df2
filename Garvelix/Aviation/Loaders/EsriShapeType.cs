namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// Shape types as numbered in the ESRI shapefile specification; the values are read straight
	/// from the file. Other types are not supported.
	/// </summary>
	internal enum EsriShapeType
	{
		Null = 0,
		Point = 1,
		PolyLine = 3,
		Polygon = 5,
		Multipoint = 8,
		PolyLineZ = 13,
		PolygonZ = 15
	}
}
