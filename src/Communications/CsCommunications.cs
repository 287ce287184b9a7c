using System;
using System.Net.Http;

namespace Communications
{
	/// <summary>
	/// Comunicaciones con el servidor central
	/// </summary>
	public class CsCommunications
	{
		/// <summary>
		/// El cliente HTTP
		/// </summary>
		private HttpClient client = new HttpClient();

		/// <summary>
		/// Pide al servidor el número de productos pendientes de retirar de una Maq
		/// </summary>
		public int GetProductosPendientesRetirar(string url, string idu)
		{
			return int.Parse(client.GetStringAsync(url + "?idu=" + Uri.EscapeDataString(idu)).GetAwaiter().GetResult());
		}
	}
}
