/*
 * Tests Logic_Aviso_Server against a local listener, started once per class, that echoes the
 * requested idu, so each test's idu becomes the reported count. One test checks the event and its
 * silence after Dispose; the other checks that an unparseable reply logs exactly one error line.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Threading;
using Communications;
using Log;
using Xunit;

namespace Aviso_Server.Tests
{
	/// <summary>
	/// Pruebas de la consulta de productos pendientes de retirar
	/// </summary>
	public class Logic_Aviso_ServerTest
	{
		/// <summary>
		/// Servidor de prueba en la url del App.config: responde con la idu que se le pide
		/// </summary>
		static Logic_Aviso_ServerTest()
		{
			// Set before AppSettings is read, so the url comes from this config file.
			AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", "Aviso_Server.dll.config");
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(ConfigurationManager.AppSettings["url"]);
			listener.Start();
			new Thread(() =>
			{
				while(true)
				{
					HttpListenerContext context = listener.GetContext();
					// Echoing the idu makes "7" yield 7 and "sin numero" yield a body int.Parse
					// rejects.
					context.Response.Close(System.Text.Encoding.UTF8.GetBytes(context.Request.QueryString["idu"]), false);
				}
			}) { IsBackground = true }.Start();
		}

		[Fact]
		public void AvisaDelNumeroHastaDispose()
		{
			int num = 0;
			Logic_Aviso_Server logic = new Logic_Aviso_Server(new CsCommunications(), new csLog("test.log"), "7");
			logic.Aviso_server += (num_productos, e) => num = num_productos;
			Assert.True(SpinWait.SpinUntil(() => num == 7, 12000));
			logic.Dispose();
			// Any event still raised after Dispose would set num back to 7.
			num = 0;
			Thread.Sleep(6000);
			Assert.Equal(0, num);
		}

		[Fact]
		public void ConsultaFallidaSeRegistraYEspera()
		{
			File.Delete("error.log");
			Logic_Aviso_Server logic = new Logic_Aviso_Server(new CsCommunications(), new csLog("error.log"), "sin numero");
			Assert.True(SpinWait.SpinUntil(() => File.Exists("error.log"), 5000));
			// Gives further failed queries time to append lines before counting.
			Thread.Sleep(1000);
			string[] lines = File.ReadAllLines("error.log");
			logic.Dispose();
			Assert.Single(lines);
			Assert.Contains(" Error ", lines[0]);
		}
	}
}
