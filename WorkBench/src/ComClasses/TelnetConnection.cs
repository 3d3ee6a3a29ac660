using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WorkBench.ComClasses
{
    /// <summary>
    /// A plain text session with an XPort's telnet setup port (9999 on a Lantronix XPort).
    /// </summary>
    public class TelnetConnection
    {
        private TcpClient client;

        public TelnetConnection(string host, int port)
        {
            client = new TcpClient(host, port);
        }

        public void Write(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            client.GetStream().Write(bytes, 0, bytes.Length);
        }

        public void SendEnter()
        {
            Write("\r");
        }

        /// <summary>
        /// What the XPort has sent, waiting briefly for its reply to arrive.
        /// </summary>
        public string Read()
        {
            Thread.Sleep(500);
            StringBuilder sb = new StringBuilder();
            NetworkStream stream = client.GetStream();
            byte[] buffer = new byte[1024];
            while (stream.DataAvailable)
            {
                int count = stream.Read(buffer, 0, buffer.Length);
                sb.Append(Encoding.ASCII.GetString(buffer, 0, count));
            }
            return sb.ToString();
        }
    }
}
