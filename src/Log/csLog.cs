using System;
using System.IO;

namespace Log
{
	/// <summary>
	/// Módulo de depuración de errores
	/// </summary>
	public class csLog
	{
		/// <summary>
		/// Tipos de entrada del log
		/// </summary>
		public enum LogTypus
		{
			Fatal,
			Error
		}

		/// <summary>
		/// Ruta del fichero de log
		/// </summary>
		private string path = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="_path">La ruta del fichero de log</param>
		public csLog(string _path)
		{
			this.path = _path;
		}

		/// <summary>
		/// Añade una línea al fichero de log
		/// </summary>
		public void WriteLog(LogTypus typus, Exception exc, string text)
		{
			File.AppendAllText(path, DateTime.Now + " " + typus + " " + exc.Message + " " + text + Environment.NewLine);
		}
	}
}
