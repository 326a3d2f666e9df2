// Stands in for the client of Garvelix's licence server (LicensingService and its DeviceLogin),
// which cannot be reached here. A device learns its licences by logging in to that server; with no
// server there is no login, so the device holds no licence and FindValidLicense always refuses
// (returns null). Nothing here makes or accepts a licence key.
using System;
using System.Collections.Generic;

namespace Garvelix.PelroZo
{
	public class LicensingService
	{
		private readonly DeviceLogin deviceLogin = new DeviceLogin();

		/// <summary>
		/// This device's login to the licence server.
		/// </summary>
		public DeviceLogin DeviceLogin
		{
			get { return deviceLogin; }
		}
	}

	public class DeviceLogin
	{
		// The licences the server granted this device: none, as there is no server.
		private readonly List<DeviceLicense> licenses = new List<DeviceLicense>();

		/// <summary>
		/// Returns the device's licence for the product that has not expired, or null when there is none.
		/// </summary>
		public DeviceLicense FindValidLicense(Guid productGuid)
		{
			foreach (DeviceLicense license in licenses)
				if (license.ProductGuid == productGuid && license.Expires > DateTime.UtcNow)
					return license;
			return null;
		}
	}

	public class DeviceLicense
	{
		public Guid ProductGuid { get; private set; }

		public DateTime Expires { get; private set; }
	}
}
