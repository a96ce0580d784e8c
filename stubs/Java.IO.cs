// Stand-in for Java.IO: a reader of lines over a stream.
using System;
using System.IO;

namespace Java.IO
{
	public class InputStreamReader
	{
		internal readonly StreamReader Reader;

		public InputStreamReader (Stream stream)
		{
			Reader = new StreamReader (stream);
		}
	}

	public class BufferedReader
	{
		readonly StreamReader reader;

		public BufferedReader (InputStreamReader inputStreamReader)
		{
			reader = inputStreamReader.Reader;
		}

		public string ReadLine ()
		{
			return reader.ReadLine ();
		}

		// There is more to read.
		public bool Ready ()
		{
			return !reader.EndOfStream;
		}

		public void Close ()
		{
			reader.Dispose ();
		}
	}

	public class IOException : Exception
	{
		public void PrintStackTrace ()
		{
			Console.Error.WriteLine (this);
		}
	}
}
