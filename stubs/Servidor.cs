// Sustituto del servidor central, que no se tiene aquí: responde a GET ?idu=X con el número de
// líneas de FILE ("idu producto") cuya primera palabra es X. dotnet run stubs/Servidor.cs -- PORT FILE
using System.Net;

HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://localhost:" + args[0] + "/");
listener.Start();
while(true)
{
	HttpListenerContext context = listener.GetContext();
	int count = File.ReadLines(args[1]).Count(line => line.Split(' ')[0] == context.Request.QueryString["idu"]);
	context.Response.Close(System.Text.Encoding.UTF8.GetBytes(count.ToString()), false);
}
