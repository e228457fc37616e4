/*
 * Builds the GeoRSS feed and the token that stands for a user in its link. EncryptUtils encrypts
 * text with Rijndael using a 256-bit key. Encrypt and Decrypt each derive the key and IV again
 * from the TokenKey app setting, so a token decrypts only where that setting is the same.
 * GeoRSSFeed collects records, and GeoRSSFeedTwitter writes them as RSS 2.0 items in the order
 * they were added, each item carrying a GeoRSS position.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace GeoRSSLibrary
{
    /// <summary>
    /// Turns a user's credentials into a token for the GeoRSS link, and back, with the
    /// TokenKey of web.config.
    /// </summary>
    public class EncryptUtils
    {
        public static string Encrypt(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            using (ICryptoTransform transform = CreateCipher().CreateEncryptor())
            {
                // The Base64 text can contain '+', '/' and '=', so a caller that puts a token in a
                // URL has to escape it.
                return Convert.ToBase64String(transform.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string Decrypt(string token)
        {
            // Text that is not Base64 throws FormatException, and a token made with another key or
            // altered in transit usually fails the padding check with CryptographicException.
            byte[] bytes = Convert.FromBase64String(token);
            using (ICryptoTransform transform = CreateCipher().CreateDecryptor())
            {
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        private static SymmetricAlgorithm CreateCipher()
        {
            // The key and IV are read from one derived stream, first 32 bytes then the next 16.
            // With the fixed salt and the default iteration count, every call gives the same pair
            // for the same TokenKey.
            Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(ConfigurationManager.AppSettings["TokenKey"], Encoding.UTF8.GetBytes("GeoRSSLibrary"));
            Rijndael cipher = Rijndael.Create();
            cipher.Key = key.GetBytes(32);
            cipher.IV = key.GetBytes(16);
            return cipher;
        }
    }

    public class GeoRSSRecord
    {
        /// <summary>
        /// Used as the local name of the GeoRSS element, such as point; any name is accepted.
        /// </summary>
        public string Type;
        public string ID;
        public string Image;
        public string Title;
        public string Description;
        public DateTime RecordedTime;
        // Latitude, then longitude.
        public double[] Coordinates;
    }

    public class GeoRSSFeed
    {
        protected List<GeoRSSRecord> Records = new List<GeoRSSRecord>();

        public void Add(GeoRSSRecord record)
        {
            Records.Add(record);
        }
    }

    /// <summary>
    /// A feed of Twitter statuses as RSS 2.0 with GeoRSS Simple positions.
    /// </summary>
    public class GeoRSSFeedTwitter : GeoRSSFeed
    {
        public string ToXML()
        {
            XNamespace georss = "http://www.georss.org/georss";
            XElement channel = new XElement("channel",
                new XElement("title", "GeoTwitter"),
                new XElement("link", "http://geoposts.example/"),
                new XElement("description", "Twitter updates with their positions"));
            foreach (GeoRSSRecord record in Records)
            {
                // pubDate is the UTC time in RFC 1123 form, and ToUniversalTime treats a
                // RecordedTime of Unspecified kind as local time. The position is formatted with
                // the invariant culture, so it reads 12.5 -45.25 and not 12,5 -45,25. Coordinates
                // needs at least two entries.
                channel.Add(new XElement("item",
                    new XElement("title", record.Title),
                    new XElement("description", record.Description),
                    new XElement("guid", new XAttribute("isPermaLink", "false"), record.ID),
                    new XElement("pubDate", record.RecordedTime.ToUniversalTime().ToString("r")),
                    new XElement("enclosure", new XAttribute("url", record.Image), new XAttribute("length", "0"), new XAttribute("type", "image/jpeg")),
                    new XElement(georss + record.Type, string.Format(CultureInfo.InvariantCulture, "{0} {1}", record.Coordinates[0], record.Coordinates[1]))));
            }
            XDocument document = new XDocument(new XDeclaration("1.0", "utf-8", null),
                new XElement("rss", new XAttribute("version", "2.0"), new XAttribute(XNamespace.Xmlns + "georss", georss), channel));
            // XDocument.ToString leaves out the declaration, so it is added in front here.
            return document.Declaration + Environment.NewLine + document;
        }
    }
}
