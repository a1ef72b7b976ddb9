using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SerialPrint
{
	public class Startup
	{
		private IntPtr hComA = IntPtr.Zero;
		public async Task<object> Invoke(dynamic input)
		{
			object[] jobs = (object[])input.jobs;
			string port = (string)input.port;
			SerialPort hComA = null;
			try
			{
				byte[] comport = System.Text.Encoding.Default.GetBytes(port);
				int combaudrate = (int)input.baud_rate;
				// A rate that is not set (0 or less) becomes 19200; any other rate is used as given.
				if (combaudrate <= 0)
				{
					combaudrate = 19200;
				}

				hComA = new SerialPort(port);
				hComA.BaudRate = combaudrate;
				hComA.Handshake = Handshake.None;
				// A write that cannot finish within 500 ms throws, and the catch below turns that
				// into a failure result.
				hComA.WriteTimeout = 500;
				hComA.Open();
				hComA.DiscardInBuffer();
				hComA.DiscardOutBuffer();


				if (hComA  != null)
				{
					// write to COMM
					System.Console.WriteLine("connect success");
					List<byte> sendBytes = new List<byte>();

					// Each job is written on its own, and the buffer is cleared after each write
					// so that no bytes from one job are sent again with the next.
					for (int i = 0; i < jobs.Length; i++)
					{   
						byte[] data = (byte[])jobs[i];
						foreach (byte tempbyte in data)
						{
							sendBytes.Add(tempbyte);
						}
						if (hComA != null && "-1" != hComA.ToString())
						{
							hComA.Write(sendBytes.ToArray(), 0, sendBytes.Count);
							System.Console.WriteLine("Print COM"); 
						}
						else
						{
							return new { success = false, msg = "Check the printer connection." };
						}

						sendBytes.Clear();
					}

					hComA.Close();
					return new { success = true };
				}
				else
				{
					System.Console.WriteLine("Printer connect failed.");
					return new { success = false, msg = "Printer connect failed." , port = port, baudrate = combaudrate.ToString() };
				}
			}
			catch (Exception e)
			{
				// The port is closed, and the caught message is returned together with the port name
				// and the jobs that were passed in.
				if (hComA != null) hComA.Close();
				return new { success = false, msg = e.Message, data = jobs, comport = port };
			}
		}

		private static byte[] cutPaper(int m, int n)
		{
			// m: 48, A: 65
			byte[] SetCmdCutPaper = { 0x1d, 0x56, (byte)m, (byte)n };
			return SetCmdCutPaper;
		}
	}
}
