namespace ClipperLib {

	/// <summary>
	/// Boolean operation applied between the subject and clip polygons.
	/// </summary>
	public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor };
	public enum PolyType { ptSubject, ptClip };
	//By far the most widely used winding rules for polygon filling are EvenOdd & NonZero
	//GIS vendors also often support Positive & Negative filling rules.
	public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative };
	/// <summary>
	/// Corner shape used when offsetting a polygon.
	/// </summary>
	public enum JoinType { jtSquare, jtRound, jtMiter };
	/// <summary>
	/// Closed types treat the path as a loop, while the Open types choose the cap style at the two
	/// free ends.
	/// </summary>
	public enum EndType { etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound };

	internal enum EdgeSide { esLeft, esRight };
	internal enum Direction { dRightToLeft, dLeftToRight };
}
