using System.Net.Http;

namespace Garvelix.PelroZo
{
	/// <summary>
	/// The program's connection to the internet: every ServerQuery made through it shares one
	/// HttpClient, so connections to the servers are reused.
	/// </summary>
	public class InternetConnectivity
	{
		private readonly HttpClient client = new HttpClient();

		internal HttpClient Client
		{
			get { return client; }
		}
	}
}
