using System;
using System.Configuration;
using System.Threading;
using Communications;
using Log;

namespace Aviso_Server
{
	/// <summary>
	/// Lógica que consulta periódicamente los productos pendientes de retirar
	/// </summary>
	public class Logic_Aviso_Server : IDisposable
	{
		/// <summary>
		/// La clase de Comunicaciones
		/// </summary>
		private CsCommunications communications;
		
		/// <summary>
		/// Hilo que comprueba los productos pendientes de retirar de una Maq
		/// </summary>
		private Thread checkAviso_Server;

		/// <summary>
		/// Manejador del evento de productos pendientes de retirar
		/// </summary>
		public event Aviso_ServerEventHandler Aviso_server;

		/// <summary>
		/// El delegado del manejador de evento
		/// </summary>
		/// <param name="num_productos"> El número de productos que hay pendientes de retirar</param>
		/// <param name="e"> Los argumentos del evento</param>
		public delegate void Aviso_ServerEventHandler(int num_productos, EventArgs e);

		/// <summary>
		/// Id de la máquina
		/// </summary>
		private string idu = null;

		/// <summary>
		/// El módulo de depuración de errores
		/// </summary>
		csLog log = null;

		/// <summary>
		/// True si queremos que pare
		/// </summary>
		private bool stop = false;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="_communications"> La clase de comunicaciones</param>
		/// <param name="_log">El módulo de depuración de errores</param>
		/// <param name="_idu">La idu del terminal</param>
		public Logic_Aviso_Server(CsCommunications _communications, csLog _log, string _idu)
		{
			this.communications = _communications;
			this.log = _log;
			this.idu = _idu;
						
			// The loop starts here, before any caller can subscribe, so the first counts may be
			// raised with no handler. The thread is not marked background, so it keeps the process
			// alive until Dispose.
			this.checkAviso_Server=new Thread(new ThreadStart(this.CheckAviso_Server));
			this.checkAviso_Server.Priority=ThreadPriority.Lowest;
			this.checkAviso_Server.Start();
		}

		/// <summary>
		/// Consulta periódica de productos pendientes de retirar
		/// </summary>
		private void CheckAviso_Server()
		{
			while(!stop)
			{
				try
				{
					// A missing "url" setting throws here; it is logged as Error and retried.
					int productosPendientesRetirar = communications.GetProductosPendientesRetirar(ConfigurationSettings.AppSettings["url"].ToString(), idu);
					if(Aviso_server!=null)
					{
						Aviso_server(productosPendientesRetirar, new EventArgs());
					}
				}
				catch(ThreadAbortException exc) 
				{
					// The runtime re-raises this after the catch, so the loop ends.
					log.WriteLog(csLog.LogTypus.Fatal, exc, null);
				}
				catch(Exception exc) 
				{
					log.WriteLog(csLog.LogTypus.Error, exc, null);
				}
				Thread.Sleep(5000);
			}
		}

		/// <summary>
		/// Destructor
		/// </summary>
		public void Dispose()
		{
			try
			{			
				// Paramos el hilo de consulta
				stop = true;
				// Blocks until the loop next checks stop, up to one query plus five seconds.
				this.checkAviso_Server.Join();
			}
			catch(Exception exc) 
			{
				throw exc;
			}
		}
	}
}
