using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Garvelix.Aviation
{
	/// <summary>
	/// Magnetic declination (variation) from the World Magnetic Model: a spherical-harmonic model
	/// of the main field with linear secular variation. The coefficients come from the NOAA
	/// WMM.COF file embedded in the assembly, read at first use.
	/// </summary>
	public class MagneticDeclination
	{
		const string ResourceName = "Garvelix.Aviation.WMM.COF";
		// WGS84 ellipsoid and the model's reference radius, in km.
		const double SemiMajorAxis = 6378.137;
		const double Flattening = 1 / 298.257223563;
		const double ReferenceRadius = 6371.2;
		const double ValidYears = 5.0;
		const double BlackoutHorizontalField = 2000.0;
		const double KilometresPerFoot = 0.0003048;

		static readonly Lazy<Model> defaultModel = new Lazy<Model>(LoadDefaultModel);

		/// <summary>
		/// Returns the declination in degrees (east positive) at the given date, geodetic latitude
		/// and longitude in degrees and altitude in feet above the WGS84 ellipsoid.
		/// </summary>
		public float CalculateDeclination(DateTime date, float latitude, float longitude, float altitude, out MagneticDeclinationWarning warning)
		{
			Model model = defaultModel.Value;
			warning = MagneticDeclinationWarning.None;

			double year = ToDecimalYear(date);
			if(year < model.Epoch || year >= model.Epoch + ValidYears)
				warning |= MagneticDeclinationWarning.DateOutOfRange;

			double north, east;
			model.CalculateField(year - model.Epoch, latitude, longitude, altitude * KilometresPerFoot, out north, out east);
			if(Math.Sqrt(north * north + east * east) < BlackoutHorizontalField)
				warning |= MagneticDeclinationWarning.NearMagneticPole;

			return (float)(Math.Atan2(east, north) * 180 / Math.PI);
		}

		static double ToDecimalYear(DateTime date)
		{
			if(date.Kind == DateTimeKind.Local)
				date = date.ToUniversalTime();
			DateTime start = new DateTime(date.Year, 1, 1);
			double daysInYear = DateTime.IsLeapYear(date.Year) ? 366 : 365;
			return date.Year + (date - start).TotalDays / daysInYear;
		}

		static Model LoadDefaultModel()
		{
			using(Stream stream = typeof(MagneticDeclination).Assembly.GetManifestResourceStream(ResourceName))
			{
				if(stream == null)
					throw new InvalidOperationException("The magnetic model resource " + ResourceName + " is missing.");
				using(StreamReader reader = new StreamReader(stream))
					return Model.Parse(reader);
			}
		}

		/// <summary>Gauss coefficients g, h (nT) and their yearly change, indexed [n, m].</summary>
		sealed class Model
		{
			public double Epoch;
			public int Degree;
			public double[,] G, H, GDot, HDot;

			/// <summary>
			/// Reads the standard .COF layout: a header line starting with the epoch, then lines
			/// "n m g h gdot hdot", ended by a line of nines.
			/// </summary>
			public static Model Parse(TextReader reader)
			{
				Model model = new Model();
				string header = reader.ReadLine();
				if(header == null)
					throw new InvalidDataException("The magnetic model file is empty.");
				model.Epoch = double.Parse(header.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[0], CultureInfo.InvariantCulture);

				List<double[]> rows = new List<double[]>();
				string line;
				int lineNumber = 1;
				while((line = reader.ReadLine()) != null)
				{
					lineNumber++;
					string trimmed = line.Trim();
					if(trimmed.StartsWith("9999"))
						break;
					if(trimmed.Length == 0)
						continue;
					string[] fields = trimmed.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					if(fields.Length < 6)
						throw new InvalidDataException("Magnetic model line " + lineNumber + " has fewer than six fields.");
					double[] row = new double[6];
					for(int i = 0; i < 6; i++)
						row[i] = double.Parse(fields[i], CultureInfo.InvariantCulture);
					rows.Add(row);
					model.Degree = Math.Max(model.Degree, (int)row[0]);
				}

				int size = model.Degree + 1;
				model.G = new double[size, size];
				model.H = new double[size, size];
				model.GDot = new double[size, size];
				model.HDot = new double[size, size];
				foreach(double[] row in rows)
				{
					int n = (int)row[0], m = (int)row[1];
					model.G[n, m] = row[2];
					model.H[n, m] = row[3];
					model.GDot[n, m] = row[4];
					model.HDot[n, m] = row[5];
				}
				return model;
			}

			/// <summary>
			/// Gives the north and east field components (nT) in the geodetic frame, <paramref name="years"/>
			/// after the epoch, at a geodetic position with the height in km.
			/// </summary>
			public void CalculateField(double years, double latitude, double longitude, double height, out double north, out double east)
			{
				double phi = latitude * Math.PI / 180;
				double lambda = longitude * Math.PI / 180;

				// Geodetic to geocentric spherical coordinates.
				double e2 = Flattening * (2 - Flattening);
				double sinPhi = Math.Sin(phi), cosPhi = Math.Cos(phi);
				double rc = SemiMajorAxis / Math.Sqrt(1 - e2 * sinPhi * sinPhi);
				double p = (rc + height) * cosPhi;
				double z = (rc * (1 - e2) + height) * sinPhi;
				double r = Math.Sqrt(p * p + z * z);
				double cosTheta = z / r;	// cosine of the geocentric colatitude
				double sinTheta = p / r;

				// Schmidt semi-normalised associated Legendre functions and their theta derivatives.
				int size = Degree + 1;
				double[,] P = new double[size, size];
				double[,] dP = new double[size, size];
				P[0, 0] = 1;
				if(Degree >= 1)
				{
					P[1, 0] = cosTheta;
					P[1, 1] = sinTheta;
					dP[1, 0] = -sinTheta;
					dP[1, 1] = cosTheta;
				}
				for(int n = 2; n <= Degree; n++)
				{
					double k = Math.Sqrt((2.0 * n - 1) / (2.0 * n));
					P[n, n] = k * sinTheta * P[n - 1, n - 1];
					dP[n, n] = k * (sinTheta * dP[n - 1, n - 1] + cosTheta * P[n - 1, n - 1]);
					for(int m = 0; m < n; m++)
					{
						double a = Math.Sqrt((double)(n - 1) * (n - 1) - m * m);
						double b = Math.Sqrt((double)n * n - m * m);
						double pPrev2 = m <= n - 2 ? P[n - 2, m] : 0;
						double dPPrev2 = m <= n - 2 ? dP[n - 2, m] : 0;
						P[n, m] = ((2 * n - 1) * cosTheta * P[n - 1, m] - a * pPrev2) / b;
						dP[n, m] = ((2 * n - 1) * (cosTheta * dP[n - 1, m] - sinTheta * P[n - 1, m]) - a * dPPrev2) / b;
					}
				}

				// Field components in the geocentric frame: radial, colatitude and longitude.
				double bR = 0, bTheta = 0, bPhi = 0;
				double ratio = ReferenceRadius / r;
				double power = ratio * ratio;
				for(int n = 1; n <= Degree; n++)
				{
					power *= ratio;	// (a/r)^(n+2)
					double sumR = 0, sumTheta = 0, sumPhi = 0;
					for(int m = 0; m <= n; m++)
					{
						double g = G[n, m] + years * GDot[n, m];
						double h = H[n, m] + years * HDot[n, m];
						double cosM = Math.Cos(m * lambda), sinM = Math.Sin(m * lambda);
						double term = g * cosM + h * sinM;
						sumR += term * P[n, m];
						sumTheta += term * dP[n, m];
						sumPhi += m * (g * sinM - h * cosM) * P[n, m];
					}
					bR += (n + 1) * power * sumR;
					bTheta -= power * sumTheta;
					bPhi += power * sumPhi / sinTheta;
				}

				// Rotate from geocentric to geodetic north by the difference of the latitudes.
				double psi = phi - Math.Asin(cosTheta);
				north = -bTheta * Math.Cos(psi) - bR * Math.Sin(psi);
				east = bPhi;
			}
		}
	}
}
