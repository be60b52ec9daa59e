/*
 * Holds the project's images. CustomBitmap keeps a decoded Bitmap together with its encoded bytes,
 * so XML can carry those bytes as base64 and loading can decode them back. GrupoImagens maps keys
 * to these images and writes each one as an Image element with a Key attribute. On load it
 * rebuilds itself from those elements and sorts them by size and description. Problems with
 * individual elements are reported to the Projecto passed as param, and an exception is returned
 * instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SELTEZA.Serialization;
using SELTEZA.Events;
using System.Xml;
using System.IO;
using System.Drawing.Imaging;
using SELTEZA.Paineis;

namespace SELTEZA.Paineis
{
    public class CustomBitmap : IChangedNotification, ISerialization, IComparable
    {
        /// <summary>
        /// These are the encoded bytes: the file's bytes after loading from disk, PNG after Bmp is
        /// assigned, and decoded base64 after loading from XML. The stream stays referenced because
        /// GDI+ needs the stream behind a bitmap decoded from it.
        /// </summary>
        public MemoryStream fileContent = null;

        Bitmap _Bmp;
        public Bitmap Bmp
        {
            get { return _Bmp; }
            // Assigning a bitmap re-encodes it as PNG into a fresh stream, so SerializeXML writes
            // the current picture.
            set
            {
                fileContent = new MemoryStream();
                _Bmp = value;
                _Bmp.Save(fileContent, ImageFormat.Png);
            }
        }

        public string newDescription = null;
        public string Description = "";
        public bool changed = false;

        public CustomBitmap() { }
        public CustomBitmap(string file)
        {
            Description = Path.GetFileNameWithoutExtension(file);
            FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
            int fileSize = (int)fileStream.Length;

            // Files over the configured byte limit are rejected before being read. Decoded bitmaps
            // wider or taller than the configured limits are rejected afterwards, with the same
            // localized message.
            if (fileSize > Properties.Settings.Default.maxImageSize)
            {
                fileStream.Close();
                throw new Exception(SettingsManager.getText("IMAGE_TOO_BIG"));
            }
            else
            {
                byte[] fileContentArray = new byte[fileSize];

                fileStream.Read(fileContentArray, 0, fileSize);
                fileStream.Close();
                fileContent = new MemoryStream(fileContentArray);

                _Bmp = new Bitmap(fileContent, false);
               
                if (_Bmp.Width > Properties.Settings.Default.maxBitmapWidth || _Bmp.Height > Properties.Settings.Default.maxBitmapHeight)
                {
                    _Bmp.Dispose();
                    throw new Exception(SettingsManager.getText("IMAGE_TOO_BIG"));
                }
            }
        }

        #region IChangedNotification members
        public event ChangedEventHandler Changed;
        public void OnChanged(object sender, UpdateEventArgs e) { throw new Exception("The method or operation is not implemented."); }
        #endregion

        #region ISerialization members
        public List<byte> Serialize() { throw new Exception("The method or operation is not implemented."); }
        public XmlElement SerializeXML(XmlDocument xmldoc)
        {
            XmlElement ret = xmldoc.CreateElement("Image");
            ret.SetAttribute("Value", Convert.ToBase64String(fileContent.ToArray()));
            ret.SetAttribute("Description", Description);
            return ret;
        }
        public Exception LoadFromXML(XmlElement XMLdata, object param)
        {
            bool sucess = true;
            try
            {
                fileContent = new MemoryStream(Convert.FromBase64String(XMLdata.GetAttribute("Value")));
                // FromStream throws on data it cannot decode, also under Mono, whose Bitmap
                // constructor returns an unusable bitmap instead.
                _Bmp = (Bitmap)Image.FromStream(fileContent, false);
                Description = XMLdata.GetAttribute("Description");
            }
            catch (Exception e) { return e; }

            if (!sucess) return new Exception();
            else return null;
        }
        #endregion

        int IComparable.CompareTo(object obj)
        {
            CustomBitmap b = obj as CustomBitmap;
            // Padding to five digits makes the string comparison numeric. An image 32 high and 100
            // wide named logo gives "00032x00100 logo", so images order by height, then width,
            // then description.
            return string.Compare(string.Format("{0:00000}x{1:00000} {2}", _Bmp.Height, _Bmp.Width, Description),  string.Format("{0:00000}x{1:00000} {2}", b._Bmp.Height, b._Bmp.Width, b.Description));
        }
    }

    public class GrupoImagens : Dictionary<string, CustomBitmap>, ISerialization
    {
        public GrupoImagens() { }

        /// <summary>
        /// The entries are copied out and sorted with CustomBitmap's comparison. They are then
        /// re-added to the cleared dictionary, so its insertion order is the sorted order.
        /// </summary>
        public void Sort()
        {
            List<KeyValuePair<string, CustomBitmap>> list = new List<KeyValuePair<string,CustomBitmap>>();
            foreach (KeyValuePair<string, CustomBitmap> kvp in this)
                list.Add(kvp);

            list.Sort(delegate(KeyValuePair<string, CustomBitmap> firstPair, KeyValuePair<string, CustomBitmap> nextPair)
            {
                return ((IComparable)firstPair.Value).CompareTo(nextPair.Value);
            });
            Clear();
            foreach (KeyValuePair<string, CustomBitmap> kvp in list)
                Add(kvp.Key, kvp.Value);
        }

        #region ISerialization members
        public List<byte> Serialize() { throw new Exception("The method or operation is not implemented."); }
        public XmlElement SerializeXML(XmlDocument xmldoc)
        {
            XmlElement images = xmldoc.CreateElement("Images");
            foreach(string key in Keys) {
                XmlElement image = this[key].SerializeXML(xmldoc);
                image.SetAttribute("Key", key);
                images.AppendChild(image);
            }
            return images;
        }
        public Exception LoadFromXML(XmlElement XMLdata, object param)
        {
            bool sucess = true;
            Projecto proj = param as Projecto;
            try
            {
                Clear();
                int count = 0;
                foreach (XmlElement child in XMLdata)
                {
                    count++;
                    CustomBitmap img = new CustomBitmap();
                    // count is the 1-based element position used in reports. Each image's load
                    // result goes to the project report, and its outcome is folded into sucess.
                    sucess &= proj.AddReport("Error creating bitmap", img.LoadFromXML(child, proj), count);
                    // An element is kept only if its bitmap decoded, it has a Key, and that key is
                    // not yet present. Any other element marks the load as failed, but the
                    // remaining elements are still read.
                    if (img.Bmp != null && child.HasAttribute("Key") && !ContainsKey(child.GetAttribute("Key")))
                    {
                        Add(child.GetAttribute("Key"), img);
                    }
                    else 
                    {
                        sucess = false;
                        proj.AddReport("Error creating bitmap", null, count);
                    }
                }
                Sort();
            }
            catch (Exception e) { return e; }

            // If any element failed, a bare Exception is returned, after every element has been
            // processed and the group sorted.
            if (!sucess) return new Exception();
            else return null;
        }
        #endregion
    }
}
