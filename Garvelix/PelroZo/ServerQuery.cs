using System;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Garvelix.PelroZo
{
	/// <summary>
	/// One request to a server: a POST of UploadBytes when they are set, otherwise a GET. The
	/// answer's body is kept in the result; a failure of any kind (no connection, a time-out, an
	/// error status) throws, or gives a result whose Success is false, as the caller asks.
	/// </summary>
	public class ServerQuery
	{
		private readonly string url;
		private readonly string accept;

		/// <param name="url">The address; its scheme and host are replaced by BaseAddress when that is set.</param>
		/// <param name="accept">The media type asked for in the Accept header, or null for any.</param>
		public ServerQuery(string url, string accept)
		{
			this.url = url;
			this.accept = accept;
		}

		/// <summary>
		/// The server that answers in place of the one named in each query's address, as
		/// "scheme://host:port" (a path after it is kept in front of the query's path). It defaults
		/// to the appSettings key "ServerBaseAddress" of the program's config file; null or empty
		/// leaves the addresses as they are.
		/// </summary>
		public static string BaseAddress { get; set; } = ConfigurationManager.AppSettings["ServerBaseAddress"];

		/// <summary>
		/// The body of an upload.
		/// </summary>
		public byte[] UploadBytes { get; set; }

		/// <summary>
		/// The media type of UploadBytes; application/octet-stream when not set.
		/// </summary>
		public string ContentType { get; set; }

		/// <summary>
		/// The address the query goes to, after BaseAddress has been applied.
		/// </summary>
		private string EffectiveUrl
		{
			get
			{
				if (string.IsNullOrEmpty(BaseAddress))
					return url;
				return BaseAddress.TrimEnd('/') + new Uri(url).PathAndQuery;
			}
		}

		/// <param name="throwOnFailure">True to throw when the query fails, false to give a result whose Success is false.</param>
		public async Task<ServerQueryResult> ExecuteAsync(InternetConnectivity connectivity, bool throwOnFailure)
		{
			try {
				using (HttpRequestMessage request = new HttpRequestMessage(UploadBytes != null ? HttpMethod.Post : HttpMethod.Get, EffectiveUrl)) {
					if (accept != null)
						request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(accept));
					if (UploadBytes != null) {
						request.Content = new ByteArrayContent(UploadBytes);
						request.Content.Headers.ContentType = new MediaTypeHeaderValue(ContentType ?? "application/octet-stream");
					}

					using (HttpResponseMessage response = await connectivity.Client.SendAsync(request).ConfigureAwait(false)) {
						if (throwOnFailure)
							response.EnsureSuccessStatusCode();
						byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						return new ServerQueryResult(response.IsSuccessStatusCode, body);
					}
				}
			} catch (HttpRequestException) when (!throwOnFailure) {
				return new ServerQueryResult(false, null);
			} catch (TaskCanceledException) when (!throwOnFailure) {
				// HttpClient reports its timeout this way.
				return new ServerQueryResult(false, null);
			}
		}
	}

	/// <summary>
	/// The outcome of a ServerQuery.
	/// </summary>
	public class ServerQueryResult
	{
		public ServerQueryResult(bool success, byte[] downloadedBytes)
		{
			Success = success;
			DownloadedBytes = downloadedBytes;
		}

		/// <summary>
		/// True when the server answered with a success status.
		/// </summary>
		public bool Success { get; private set; }

		/// <summary>
		/// The body of the answer; null when no answer came.
		/// </summary>
		public byte[] DownloadedBytes { get; private set; }
	}
}
