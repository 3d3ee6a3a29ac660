/*
 * Saves and loads objects as XML files whose bytes are shifted by one. WriteDataClass serializes
 * to memory, adds 1 to every byte and writes the file, returning false on any exception.
 * ReadDataClass subtracts 1 from every byte before deserializing, so files only round-trip through
 * these two methods while offsetValues is unchanged.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

public class XMLWrite
{
    private static bool offsetValues = true;
    

    public static bool WriteDataClass<T>(object data, string fileName) where T : new()
    {
        try
        {
            using(MemoryStream memstream = new MemoryStream())
            {
                var serializerDialog = new XmlSerializer(typeof(T));
                serializerDialog.Serialize(memstream, data);

                memstream.Seek(0, SeekOrigin.Begin);
                byte[] buf = new byte[memstream.Length];
                int read = memstream.Read(buf, 0, (int)(memstream.Length));
                byte[] totalbuf = buf;




                if(offsetValues)
                {
                    // Byte arithmetic wraps, so 255 becomes 0 here and goes back to 255 on read.
                    for(int i = 0; i < totalbuf.Length; i++)
                        totalbuf[i]++;
                }




                File.WriteAllBytes(fileName, totalbuf);
            }
        }
        catch(Exception)
        {
            return false;
        }

        return true;
    }

    public static void ReadDataClass<T>(string fileName, ref object data) where T : new()
    {
        var serializerDialog = new XmlSerializer(typeof(T));

        // Unlike WriteDataClass, reading catches nothing; a missing file or invalid XML throws to
        // the caller.
        byte[] buf = File.ReadAllBytes(fileName);

        if(offsetValues)
        {
            for(int i = 0; i < buf.Length; i++)
                buf[i]--;
        }

        var stream = new MemoryStream(buf);

        var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };

        using(XmlReader reader = XmlReader.Create(stream, settings))
        {
            data = ((T)serializerDialog.Deserialize(reader));
        }
    }
}
