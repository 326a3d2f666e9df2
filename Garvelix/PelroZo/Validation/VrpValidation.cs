/*
 * Checks a visual reporting point's identifier and name. When an aerodrome manager is given, it
 * also resolves each associated entity as an aerodrome by ICAO code. Each breach is appended to
 * the shared message list.
 */
using System;
using System.Collections.Generic;
using Garvelix.Mapping;
using Garvelix.Aviation;
using Garvelix.Aviation.Managers;

namespace Garvelix.PelroZo.Validation
{
	internal static class VrpValidation
	{
		public static void ValidateReportingPoint(VisualReportingPoint vrp, AerodromeManager airfieldManager, ValidationEnvironment environment, string filename, List<SopMessage> errors)
		{
			// With no identifier, a one-character name, or a five-character all-uppercase name
			// such as "ABCDE", is treated as an identifier put in the wrong field.
			if (vrp.Identifier.Length == 0)
			{
				if (vrp.Name.Length == 1)
					errors.Add(SopMessage.Error("VRP_NAMESHOULDBEIDENT", "One-letter name should be identifier", "Single-letter identifiers are allowed in flightplans.", vrp));
				else if (vrp.Name.Length == 5 && char.IsUpper(vrp.Name, 0) && char.IsUpper(vrp.Name, 1) && char.IsUpper(vrp.Name, 2) && char.IsUpper(vrp.Name, 3) && char.IsUpper(vrp.Name, 4))
					errors.Add(SopMessage.Error("VRP_NAMESHOULDBEIDENT", "Five-letter name should be identifier", "Remove the identifier from the Name field and insert it into the Identifier field.", vrp));
			}
			else if (vrp.Identifier.IndexOfAny(new char[] { ' ', '-', '/' }) != -1)
			{
				// Only space, hyphen and slash are tested for; other punctuation is not rejected
				// here.
				errors.Add(SopMessage.Error("VRP_INVALIDCHARSINIDENT", "Reporting point identifiers cannot contain punctuation", "Remove punctuation so the identifers are only letters and numbers with no spaces.", vrp));
			}
			// Skipped when the manager is null, as in SopValidation.ValidateFile; an invalid code
			// and a code with no aerodrome each add one error.
			if (airfieldManager != null)
			{
				foreach (string a in vrp.GetAssociatedEntities())
				{
					if (IcaoEntity.IsValidIdentifier(a))
					{
						IcaoEntity icao = IcaoEntity.GetIcaoEntity(a);
						Aerodrome af = airfieldManager.FindByIcao(icao);
						if (af == null)
							errors.Add(SopMessage.Error("VRP_AIRFIELDLOOKUPFAILED", "Airfield " + icao.Identifier + " was not found", "The airfield is given as an associated airfield for the reporting point.", vrp));
					}
					else
						errors.Add(SopMessage.Error("VRP_INVALIDASSOC", "Entity " + a + " is not a valid ICAO identifier", "The associated entity for a VRP must be a valid ICAO identifier.", vrp));
				}
			}
		}
	}
}
