/*
 * Holds saved settings (a location, a size, a list of check flags and a debug-on-failure flag) and
 * round-trips them through XML files with XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Drawing;


namespace ntTest
{
	/// <summary>
	/// Summary description for TesterConfiguration.
	/// </summary>
	public class TesterConfiguration
	{
		public bool debugUponFailure;
		public List<bool> isChecked = new List<bool>();
		public Point Location = new Point(10, 10);
		public int Height = 50;
		public int Width = 50;

		public static TesterConfiguration FlapDeSerialize(string fileName)
		{
			TesterConfiguration tester = new TesterConfiguration();

			try {
				XmlSerializer xmlSer = new XmlSerializer(typeof(TesterConfiguration));
				FileStream fStream = new FileStream(fileName,FileMode.Open);

				try {
					// The finally block closes the stream even if deserialization throws.
					tester = (TesterConfiguration)xmlSer.Deserialize(fStream);
				}
				finally {
					fStream.Close();
				}

				return tester;
			}
			catch (FileNotFoundException) {}

			// A missing file yields a default configuration, while other errors such as malformed
			// XML propagate to the caller.
			return tester;
		}
  
		public void FlapSerialize(string fileName)
		{
			XmlSerializer xmlSer = new XmlSerializer(typeof(TesterConfiguration));
			// This writer overwrites any existing file rather than appending.
			StreamWriter sw = new StreamWriter(fileName);

			xmlSer.Serialize(sw, this);
			sw.Close();
		}

	}
}
