using System;
using System.Collections.Generic;

namespace Garvelix.Mapping
{
	/// <summary>
	/// Base class for all courses.
	/// </summary>
	/// <remarks>
	/// This base implementation uses a <see cref="GreatCircle"/> to provide cross-track and along-track error functionality.
	/// </remarks>
	public abstract class CourseBase
	{
		private EarthPosition start;
		private EarthPosition finish;

		private SphereRegion clippingRegion;

		/// <summary>
		/// Factory method to create instances of the right <see cref="CourseBase"/> derived type.
		/// </summary>
		/// <param name="start"></param>
		/// <param name="finish"></param>
		/// <returns></returns>
		public abstract CourseBase CreateNew(EarthPosition start, EarthPosition finish);

		public abstract double FinalTrack { get; }

		public abstract double CalculateCrossTrackError(EarthPosition position, out double alongTrackDistance);

		/// <summary>
		/// Returns a value indicating the course heading at the beginning.
		/// </summary>
		public abstract double Track { get; }

		/// <summary>
		/// Gets the Nautical Mile distance from this course starting position to the final position.
		/// </summary>
		public abstract double Distance { get; }

		public abstract EarthPosition GetPositionAtFraction(double fraction);

		public abstract EarthPosition GetPositionAtDistance(double distance);

		// This is "protected" rather than "internal" so that derived classes outside the assembly can derive from this.
		/// <summary>
		/// Internal helper constructor for courses
		/// </summary>
		/// <param name="start"></param>
		/// <param name="finish"></param>
		protected CourseBase(EarthPosition start, EarthPosition finish)
		{
			if (!EarthPosition.IsValid(start))
				throw new ArgumentException(nameof(start));
			if (!EarthPosition.IsValid(finish))
				throw new ArgumentException(nameof(finish));

			this.start = start;
			this.finish = finish;
		}

		/// <summary>
		/// Gets the position of the start.
		/// </summary>
		public EarthPosition Start => start;

		/// <summary>
		/// Gets the position of the Finish.
		/// </summary>
		public EarthPosition Finish => finish;

		/// <summary>
		/// Returns the track needed to return to the course
		/// </summary>
		/// <param name="position"></param>
		/// <returns></returns>
		public double CalculateCrossTrackError(EarthPosition position)
		{
			return CalculateCrossTrackError(position, out _);
		}

		/// <summary>
		/// A convenient approximation of the 'shape' of the course that can be used for doing intersections.
		/// </summary>
		public SphereRegion ClippingRegion
		{
			get
			{
				// Computed once and cached, sampling a point about every 50 miles. The value
				// cannot be invalidated if Distance or the shape changes.
				if (clippingRegion.IsEmpty)
					clippingRegion = new SphereRegion(EnumeratePositions(.02));

				return clippingRegion;
			}
		}

		/// <summary>
		/// Enumerates the positions for this course at a regular interval
		/// </summary>
		/// <param name="pointsPerMile"></param>
		/// <returns></returns>
		public IEnumerable<EarthPosition> EnumeratePositions(double pointsPerMile)
		{
			// At least two points are always produced, so start and finish are both included even
			// for a zero or short Distance.
			int numPoints = Math.Max((int)Math.Ceiling(Distance * pointsPerMile), 2);
			for (int i = 0; i < numPoints; i++)
			{
				// numPoints is at least 2, so the divisor is never zero. The last fraction is
				// exactly 1.
				double fraction = (double)i / (numPoints - 1);
				yield return GetPositionAtFraction(fraction);
			}
		}

		/// <summary>
		/// Gets an array of positions along this course at a regular interval
		/// </summary>
		/// <param name="pointsPerMile"></param>
		/// <returns></returns>
		public EarthPosition[] GetPositions(double pointsPerMile)
		{
			int numPoints = Math.Max((int)Math.Ceiling(Distance * pointsPerMile), 2);
			var points = new EarthPosition[numPoints];
			for (int i = 0; i < numPoints; i++)
			{
				double fraction = (double)i / (numPoints - 1);
				points[i] = GetPositionAtFraction(fraction);
			}

			return points;
		}

		public EarthPosition[] GetPositions(double pointsPerMile, out double[] distances)
		{
			// This overload truncates where the others round up. For example, Distance 25 at 0.1
			// per mile gives 2 points here but 3 in GetPositions.
			int numPoints = Math.Max((int)(Distance * pointsPerMile), 2);
			var points = new EarthPosition[numPoints];
			distances = new double[numPoints];
			for (int i = 0; i < numPoints; i++)
			{
				double fraction = (double)i / (numPoints - 1);
				points[i] = GetPositionAtFraction(fraction);
				// Each distance is assumed to grow in proportion to fraction, the same assumption
				// GetPositionAtFraction is called with.
				distances[i] = fraction * Distance;
			}

			return points;
		}
	}
}
