/*
 * Lets a derived type round-trip itself through XML with XmlSerializer. The serializer is built
 * from the runtime type when saving and from the requested type when loading. Saving writes to a
 * file or a string. Loading reads a file's text and passes it to FromXml, which parses it from a
 * memory stream. Two static helpers convert plain strings to and from SecureString.
 */
#nullable enable
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

namespace CCTK.UtilityClasses;

public class XmlSerialized
{
    public void SaveToFile(string path)
    {
        // GetType() yields the derived runtime type, so the subclass's public members get
        // serialized.
        var serializer = new XmlSerializer(GetType());
        using (var file = File.Create(path))
        {
            serializer.Serialize(file, this);
            file.Flush();
            file.Close();
        }
    }

    public string ToXml()
    {
        var output = string.Empty;
        var serializer = new XmlSerializer(GetType());
        using (var mStream = new MemoryStream())
        using (var sr = new StreamReader(mStream))
        {
            serializer.Serialize(mStream, this);
            mStream.Flush();
            // Rewinding lets the reader start at the first serialized byte instead of the end.
            mStream.Position = 0;

            output = sr.ReadToEnd();

            sr.Close();
            mStream.Close();
        }

        return output;
    }

    public static T? LoadFromFile<T>(string path) where T : XmlSerialized
    {
        var xml = File.ReadAllText(path);
        return FromXml<T>(xml);
    }

    public static T? FromXml<T>(string data) where T : XmlSerialized
    {
        var serializer = new XmlSerializer(typeof(T));

        using var writer = new StreamWriter(new MemoryStream());
        writer.Write(data);
        writer.Flush();
        writer.BaseStream.Position = 0;

        try
        {
            return serializer.Deserialize(writer.BaseStream) as T;
        }
        catch (Exception e)
        {
            // XmlSerializer wraps parse errors in InvalidOperationException, so the inner
            // XmlException is rethrown to expose the parse error directly.
            if (e.InnerException is XmlException xe)
            {
                throw xe;
            }

            throw;
        }
    }

    public static SecureString ToSecureString(string str)
    {
        var secured = new SecureString();
        foreach (char c in str) secured.AppendChar(c);

        return secured;
    }

    public static string? convertToUNSecureString(SecureString secstrPassword)
    {
        var unmanagedString = IntPtr.Zero;
        try
        {
            unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(secstrPassword);
            return Marshal.PtrToStringUni(unmanagedString);
        }
        finally
        {
            // The plain-text unmanaged copy is zeroed and freed even if PtrToStringUni throws.
            Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
        }
    }
}
