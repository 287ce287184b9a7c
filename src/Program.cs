using System;
using Communications;
using Log;

namespace Aviso_Server
{
	/// <summary>
	/// Inicio del programa
	/// </summary>
	class Program
	{
		/// <summary>
		/// Muestra los productos pendientes de retirar de la Maq args[0] hasta pulsar Enter
		/// </summary>
		static void Main(string[] args)
		{
			Logic_Aviso_Server logic = new Logic_Aviso_Server(new CsCommunications(), new csLog("Aviso_Server.log"), args[0]);
			logic.Aviso_server += (num_productos, e) => Console.WriteLine(num_productos + " productos pendientes de retirar");
			Console.ReadLine();
			logic.Dispose();
		}
	}
}
