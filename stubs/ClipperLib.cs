// Stands in for the classes of Angus Johnson's Clipper 6 library (namespace ClipperLib: IntPoint,
// Clipper, ClipperOffset), whose enums are kept in ClipperLib/clipper.cs. No
// registry serves Clipper 6 for .NET Framework, so these classes are a thin layer over the NuGet
// package Clipper2 (its successor, same author), which does the clipping and the offsetting. Paths
// are Clipper 6's List<List<IntPoint>>, converted to and from Clipper2's Paths64.
using System.Collections.Generic;

namespace ClipperLib
{
	public struct IntPoint
	{
		public long X;
		public long Y;

		public IntPoint(long x, long y)
		{
			this.X = x;
			this.Y = y;
		}

		/// <summary>
		/// Truncates toward zero, as Clipper 6 does.
		/// </summary>
		public IntPoint(double x, double y)
		{
			this.X = (long)x;
			this.Y = (long)y;
		}

		public static bool operator ==(IntPoint a, IntPoint b)
		{
			return a.X == b.X && a.Y == b.Y;
		}

		public static bool operator !=(IntPoint a, IntPoint b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is IntPoint other && this == other;
		}

		public override int GetHashCode()
		{
			return this.X.GetHashCode() ^ (this.Y.GetHashCode() << 1);
		}
	}

	/// <summary>
	/// Boolean operations between subject and clip polygons.
	/// </summary>
	public class Clipper
	{
		private const int ioReverseSolution = 1;
		private const int ioPreserveCollinear = 4;

		private readonly Clipper2Lib.Clipper64 clipper = new Clipper2Lib.Clipper64();

		public Clipper(int initOptions = 0)
		{
			this.clipper.ReverseSolution = (initOptions & ioReverseSolution) != 0;
			this.clipper.PreserveCollinear = (initOptions & ioPreserveCollinear) != 0;
		}

		public bool AddPaths(List<List<IntPoint>> paths, PolyType polyType, bool closed)
		{
			Clipper2Lib.Paths64 converted = ClipperConversion.ToPaths64(paths);
			if(polyType == PolyType.ptClip)
			{
				this.clipper.AddClip(converted);
			}
			else if(closed)
			{
				this.clipper.AddSubject(converted);
			}
			else
			{
				this.clipper.AddOpenSubject(converted);
			}
			return paths.Count != 0;
		}

		/// <summary>
		/// The closed polygons of the result replace the solution's contents; both subject and
		/// clip are filled by fillType.
		/// </summary>
		public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType fillType)
		{
			Clipper2Lib.Paths64 result = new Clipper2Lib.Paths64();
			bool succeeded = this.clipper.Execute(ClipperConversion.ToClipType(clipType), ClipperConversion.ToFillRule(fillType), result);
			solution.Clear();
			solution.AddRange(ClipperConversion.FromPaths64(result));
			return succeeded;
		}
	}

	/// <summary>
	/// Grows (or shrinks) polygons, and widens lines into polygons.
	/// </summary>
	public class ClipperOffset
	{
		private readonly Clipper2Lib.ClipperOffset offset;

		public ClipperOffset(double miterLimit = 2.0, double arcTolerance = 0.25)
		{
			this.offset = new Clipper2Lib.ClipperOffset(miterLimit, arcTolerance);
		}

		public void AddPaths(List<List<IntPoint>> paths, JoinType joinType, EndType endType)
		{
			this.offset.AddPaths(ClipperConversion.ToPaths64(paths), ClipperConversion.ToJoinType(joinType), ClipperConversion.ToEndType(endType));
		}

		/// <summary>
		/// The solution is replaced by the paths grown by delta; for open paths delta is half the
		/// width of the widened line.
		/// </summary>
		public void Execute(ref List<List<IntPoint>> solution, double delta)
		{
			Clipper2Lib.Paths64 result = new Clipper2Lib.Paths64();
			this.offset.Execute(delta, result);
			solution = ClipperConversion.FromPaths64(result);
		}

		public void Clear()
		{
			this.offset.Clear();
		}
	}

	internal static class ClipperConversion
	{
		public static Clipper2Lib.Paths64 ToPaths64(List<List<IntPoint>> paths)
		{
			Clipper2Lib.Paths64 result = new Clipper2Lib.Paths64(paths.Count);
			foreach(List<IntPoint> path in paths)
			{
				Clipper2Lib.Path64 converted = new Clipper2Lib.Path64(path.Count);
				foreach(IntPoint point in path)
				{
					converted.Add(new Clipper2Lib.Point64(point.X, point.Y));
				}
				result.Add(converted);
			}
			return result;
		}

		public static List<List<IntPoint>> FromPaths64(Clipper2Lib.Paths64 paths)
		{
			List<List<IntPoint>> result = new List<List<IntPoint>>(paths.Count);
			foreach(Clipper2Lib.Path64 path in paths)
			{
				List<IntPoint> converted = new List<IntPoint>(path.Count);
				foreach(Clipper2Lib.Point64 point in path)
				{
					converted.Add(new IntPoint(point.X, point.Y));
				}
				result.Add(converted);
			}
			return result;
		}

		public static Clipper2Lib.ClipType ToClipType(ClipType clipType)
		{
			switch(clipType)
			{
				case ClipType.ctUnion: return Clipper2Lib.ClipType.Union;
				case ClipType.ctDifference: return Clipper2Lib.ClipType.Difference;
				case ClipType.ctXor: return Clipper2Lib.ClipType.Xor;
				default: return Clipper2Lib.ClipType.Intersection;
			}
		}

		public static Clipper2Lib.FillRule ToFillRule(PolyFillType fillType)
		{
			switch(fillType)
			{
				case PolyFillType.pftNonZero: return Clipper2Lib.FillRule.NonZero;
				case PolyFillType.pftPositive: return Clipper2Lib.FillRule.Positive;
				case PolyFillType.pftNegative: return Clipper2Lib.FillRule.Negative;
				default: return Clipper2Lib.FillRule.EvenOdd;
			}
		}

		public static Clipper2Lib.JoinType ToJoinType(JoinType joinType)
		{
			switch(joinType)
			{
				case JoinType.jtRound: return Clipper2Lib.JoinType.Round;
				case JoinType.jtMiter: return Clipper2Lib.JoinType.Miter;
				default: return Clipper2Lib.JoinType.Square;
			}
		}

		public static Clipper2Lib.EndType ToEndType(EndType endType)
		{
			switch(endType)
			{
				case EndType.etClosedLine: return Clipper2Lib.EndType.Joined;
				case EndType.etOpenButt: return Clipper2Lib.EndType.Butt;
				case EndType.etOpenSquare: return Clipper2Lib.EndType.Square;
				case EndType.etOpenRound: return Clipper2Lib.EndType.Round;
				default: return Clipper2Lib.EndType.Polygon;
			}
		}
	}
}
