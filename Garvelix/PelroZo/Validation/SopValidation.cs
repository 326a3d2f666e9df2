/*
 * Picks a loader from a file's extension, loads the entities and hands each one to the matching
 * validator. The file's bare name is passed along to steer the country and section rules. No
 * aerodrome manager is passed, so lookups against aerodrome data are off here. The helpers reorder
 * or strip the collected messages and derive the AIP section from a file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Garvelix.Mapping;

namespace Garvelix.PelroZo.Validation
{
	internal static class SopValidation
	{
		/// <summary>
		/// Returns true when the extension is recognised, even if loading failed and only a load
		/// error was added; false means the type is unknown and nothing was added.
		/// </summary>
		public static bool ValidateFile(string file, List<SopMessage> errors)
		{
			// Path.GetExtension sees only the last extension, so the two-part extensions below are
			// matched with EndsWith instead.
			if (StringComparer.InvariantCultureIgnoreCase.Compare(Path.GetExtension(file), ".airspace") == 0)
			{
				Garvelix.Mapping.EntityPackage<Garvelix.Aviation.AirspaceEntity> airspacepackage = null;
				try
				{
					using (Stream s = Garvelix.Aviation.FileSystem.OpenReadStream(file))
					{
						airspacepackage = Garvelix.Aviation.Loaders.AirspaceLoader.LoadData(s);
					}
				}
				catch
				{
					// Any load exception becomes a single error with no entity attached, and
					// entity validation is skipped.
					errors.Add(new SopMessage() { Type = SopMessageType.Error, Message = "The file appears to be an airspace file but its contents were not valid." });
				}
				if (airspacepackage != null)
				{
					foreach (Garvelix.Aviation.AirspaceEntity a in airspacepackage.Entities)
					{
						// Passing null for the aerodrome manager turns off the airfield and radio
						// lookups.
						AirspaceValidation.ValidateAirspace(a, null, ValidationEnvironment.AmendmentsTool, Path.GetFileName(file), errors);
					}
				}

				return true;
			}
			else if (file.EndsWith(".airfields.xml", StringComparison.InvariantCultureIgnoreCase))
			{
				EntityPackage<Garvelix.Aviation.Aerodrome> airfieldpackage = null;
				try
				{
					using (Stream s = Garvelix.Aviation.FileSystem.OpenReadStream(file))
					{
						airfieldpackage = Garvelix.Aviation.Loaders.AerodromeLoader.LoadAirfieldsFromXml(s);
					}
				}
				catch
				{
					errors.Add(new SopMessage() { Type = SopMessageType.Error, Message = "The file appears to be an airfields file but its contents were not valid." });
				}
				if (airfieldpackage != null)
				{
					foreach (Garvelix.Aviation.Aerodrome a in airfieldpackage.Entities)
					{
						AirfieldValidation.ValidateAirfield(a, ValidationEnvironment.AmendmentsTool, Path.GetFileName(file), errors);
					}
				}

				return true;
			}
			else if (file.EndsWith(".vrps.csv", StringComparison.InvariantCultureIgnoreCase))
			{
				EntityPackage<Garvelix.Aviation.VisualReportingPoint> vrppackage = null;
				try
				{
					using (Stream s = Garvelix.Aviation.FileSystem.OpenReadStream(file))
					{
						vrppackage = Garvelix.Aviation.Loaders.VisualReportingPointLoader.LoadReportingPointsFromCsv(s);
					}
				}
				catch
				{
					errors.Add(new SopMessage() { Type = SopMessageType.Error, Message = "The file appears to be a reporting points file but its contents were not valid." });
				}
				if (vrppackage != null)
				{
					foreach (Garvelix.Aviation.VisualReportingPoint v in vrppackage.Entities)
					{
						VrpValidation.ValidateReportingPoint(v, null, ValidationEnvironment.AmendmentsTool, Path.GetFileName(file), errors);
					}
				}

				return true;
			}
			else
			{
				return false;
			}
		}

		public static void SortWarnings(List<SopMessage> errors)
		{
			// Orders by the numeric value of the message type; List.Sort is not stable, so the
			// order within one type may change.
			errors.Sort(delegate(SopMessage s1, SopMessage s2) { return s1.Type.CompareTo(s2.Type); });
		}

		public static void TrimWarnings(List<SopMessage> errors)
		{
			// Walks backwards so that RemoveAt does not shift entries still to be visited; errors
			// remain.
			for (int n = errors.Count - 1; n >= 0; n--)
			{
				if (errors[n].Type == SopMessageType.Warning)
					errors.RemoveAt(n);
			}
		}

		/// <summary>
		/// sectionName is set from the first ".enr", else from the first ".ad", and stays set even
		/// when no number follows. For "uk.enr5.1.airspace" the number starts after ".enr", with an
		/// optional dot skipped, and runs to a dot not followed by a digit, giving "5.1".
		/// </summary>
		public static void GetAipSectionFromFilename(string filename, out string sectionName, out string sectionNumber)
		{
			sectionName = null;
			sectionNumber = null;
			int n = filename.IndexOf(".enr", StringComparison.InvariantCultureIgnoreCase);
			if (n == -1)
			{
				n = filename.IndexOf(".ad", StringComparison.InvariantCultureIgnoreCase);
				if (n == -1)
					return;
				sectionName = "AD";
			}
			else
				sectionName = "ENR";
			// Names with fewer than seven characters from the marker onward yield no number.
			if (filename.Length < n + 7)
				return;
			n += sectionName.Length + 1;
			if (filename[n] == '.')
				n++;
			if (char.IsDigit(filename, n) == false)
				return;
			int s = n;
			while (true)
			{
				// Reaching the end without such a dot leaves sectionNumber null.
				if (n >= filename.Length)
					return;
				if (filename[n] == '.' && char.IsDigit(filename, n + 1) == false)
					break;
				n++;
			}
			sectionNumber = filename.Substring(s, n - s);
		}
	}
}
