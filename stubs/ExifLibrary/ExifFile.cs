// Stand-in for ExifLibrary.ExifFile: reads a JPEG's EXIF (APP1) and saves it back with the properties set, keeping the other tags
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ExifLibrary
{
    public class ExifFile
    {
        private const int THUMBNAIL_OFFSET = 0x0201;
        private const int THUMBNAIL_LENGTH = 0x0202;
        private static readonly int[] POINTER_TAGS = { 0x8769, 0x8825, 0xA005 };
        private static readonly int[] TYPE_SIZE = { 0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8, 4 };
        private const ushort TYPE_ASCII = 2;

        private class Entry
        {
            public ushort Tag;
            public ushort Type;
            public uint Count;
            public byte[] Data;
            public Ifd Sub;
        }

        private class Ifd
        {
            public List<Entry> Entries = new List<Entry>();
            public Ifd Next;
            public byte[] Thumbnail;
        }

        private List<byte[]> segments = new List<byte[]>();
        private int exifIndex = -1;
        private byte[] rest;
        private bool little = true;
        private Ifd ifd0 = new Ifd();

        public ExifPropertyCollection Properties { get; private set; }

        private ExifFile()
        {
            Properties = new ExifPropertyCollection();
        }

        public static ExifFile Read(string filename)
        {
            var file = new ExifFile();
            file.ParseJpeg(File.ReadAllBytes(filename));
            return file;
        }

        public void Save(string filename)
        {
            foreach (var property in Properties.items.Values)
            {
                // Every property is written back into the first IFD as an ASCII string ending in a
                // zero byte, whatever the tag's own EXIF type, and a null value only removes the
                // tag; ExifLibrary writes each property with its own type and into its own IFD.
                ifd0.Entries.RemoveAll(e => e.Tag == (ushort)property.Tag);
                if (property.Value != null)
                {
                    var data = Encoding.UTF8.GetBytes(property.Value.ToString() + "\0");
                    ifd0.Entries.Add(new Entry { Tag = (ushort)property.Tag, Type = TYPE_ASCII, Count = (uint)data.Length, Data = data });
                }
            }
            var tiff = WriteTiff();
            if (tiff.Length + 8 > 0xFFFF)
                throw new InvalidDataException("EXIF data too large: " + tiff.Length);
            var app1 = new List<byte> { 0xFF, 0xE1, (byte)((tiff.Length + 8) >> 8), (byte)(tiff.Length + 8) };
            app1.AddRange(Encoding.ASCII.GetBytes("Exif\0\0"));
            app1.AddRange(tiff);

            var index = exifIndex;
            if (index < 0)
                index = segments.Count > 0 && segments[0][1] == 0xE0 ? 1 : 0;
            using (var output = new MemoryStream())
            {
                output.WriteByte(0xFF);
                output.WriteByte(0xD8);
                for (var i = 0; i <= segments.Count; i++)
                {
                    if (i == index)
                        output.Write(app1.ToArray(), 0, app1.Count);
                    if (i < segments.Count)
                        output.Write(segments[i], 0, segments[i].Length);
                }
                output.Write(rest, 0, rest.Length);
                File.WriteAllBytes(filename, output.ToArray());
            }
        }

        private void ParseJpeg(byte[] data)
        {
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
                throw new InvalidDataException("Not a JPEG file");
            var pos = 2;
            while (true)
            {
                if (pos + 2 > data.Length || data[pos] != 0xFF)
                    throw new InvalidDataException("Bad JPEG marker at " + pos);
                var marker = data[pos + 1];
                if (marker == 0xFF)
                {
                    pos++;
                    continue;
                }
                if (marker == 0xDA || marker == 0xD9)
                {
                    rest = Slice(data, pos, data.Length - pos);
                    break;
                }
                if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                {
                    segments.Add(Slice(data, pos, 2));
                    pos += 2;
                    continue;
                }
                var length = pos + 4 <= data.Length ? (data[pos + 2] << 8) | data[pos + 3] : 0;
                var segment = Slice(data, pos, length + 2);
                if (marker == 0xE1 && exifIndex < 0 && length >= 14 && Encoding.ASCII.GetString(segment, 4, 6) == "Exif\0\0")
                {
                    exifIndex = segments.Count;
                    ParseTiff(Slice(segment, 10, length - 8));
                }
                else
                {
                    segments.Add(segment);
                }
                pos += length + 2;
            }
            // Only ASCII entries of the first IFD whose tag is an ExifTag value become properties,
            // as strings; ExifLibrary also reads the EXIF, GPS and thumbnail IFDs and gives typed
            // values such as rationals and numbers.
            foreach (ExifTag tag in Enum.GetValues(typeof(ExifTag)))
            {
                var entry = ifd0.Entries.FirstOrDefault(e => e.Tag == (ushort)tag && e.Type == TYPE_ASCII);
                if (entry != null)
                    Properties.items[tag] = new ExifProperty(tag, Encoding.UTF8.GetString(entry.Data).TrimEnd('\0'));
            }
        }

        private void ParseTiff(byte[] tiff)
        {
            try
            {
                little = tiff[0] == 'I';
                ifd0 = ReadIfd(tiff, (int)U32(tiff, 4), 0);
            }
            catch (Exception)
            {
                // unreadable EXIF: it is written anew
                little = true;
                ifd0 = new Ifd();
            }
        }

        private Ifd ReadIfd(byte[] t, int offset, int depth)
        {
            if (depth > 4 || offset < 8)
                throw new InvalidDataException("Bad IFD offset");
            var ifd = new Ifd();
            var n = U16(t, offset);
            for (var i = 0; i < n; i++)
            {
                var p = offset + 2 + 12 * i;
                var entry = new Entry { Tag = U16(t, p), Type = U16(t, p + 2), Count = U32(t, p + 4) };
                if (entry.Type == 0 || entry.Type >= TYPE_SIZE.Length)
                    continue;
                var size = (long)TYPE_SIZE[entry.Type] * entry.Count;
                entry.Data = size <= 4 ? Slice(t, p + 8, (int)size) : Slice(t, (int)U32(t, p + 8), (int)Math.Min(size, int.MaxValue));
                if (POINTER_TAGS.Contains(entry.Tag) && size == 4)
                    entry.Sub = ReadIfd(t, (int)U32(entry.Data, 0), depth + 1);
                ifd.Entries.Add(entry);
            }
            var next = (int)U32(t, offset + 2 + 12 * n);
            if (depth == 0 && next != 0)
            {
                ifd.Next = ReadIfd(t, next, 1);
                var start = ifd.Next.Entries.FirstOrDefault(e => e.Tag == THUMBNAIL_OFFSET);
                var length = ifd.Next.Entries.FirstOrDefault(e => e.Tag == THUMBNAIL_LENGTH);
                if (start != null && length != null)
                    ifd.Next.Thumbnail = Slice(t, (int)U32(start.Data, 0), (int)U32(length.Data, 0));
            }
            return ifd;
        }

        private byte[] WriteTiff()
        {
            var o = new List<byte>();
            o.AddRange(Encoding.ASCII.GetBytes(little ? "II" : "MM"));
            o.AddRange(new byte[6]);
            Set16(o, 2, 42);
            Set32(o, 4, 8);
            WriteIfd(o, ifd0);
            return o.ToArray();
        }

        private int WriteIfd(List<byte> o, Ifd ifd)
        {
            if (o.Count % 2 == 1)
                o.Add(0);
            var start = o.Count;
            var entries = ifd.Entries.OrderBy(e => e.Tag).ToList();
            o.AddRange(new byte[2 + 12 * entries.Count + 4]);
            Set16(o, start, entries.Count);
            for (var i = 0; i < entries.Count; i++)
            {
                var e = entries[i];
                var p = start + 2 + 12 * i;
                Set16(o, p, e.Tag);
                Set16(o, p + 2, e.Type);
                Set32(o, p + 4, e.Count);
                if (e.Sub != null)
                {
                    Set32(o, p + 8, WriteIfd(o, e.Sub));
                }
                else if (e.Tag == THUMBNAIL_OFFSET && ifd.Thumbnail != null)
                {
                    Set32(o, p + 8, Append(o, ifd.Thumbnail));
                }
                else if (e.Data.Length <= 4)
                {
                    for (var j = 0; j < e.Data.Length; j++)
                        o[p + 8 + j] = e.Data[j];
                }
                else
                {
                    Set32(o, p + 8, Append(o, e.Data));
                }
            }
            if (ifd.Next != null)
                Set32(o, start + 2 + 12 * entries.Count, WriteIfd(o, ifd.Next));
            return start;
        }

        private static int Append(List<byte> o, byte[] data)
        {
            if (o.Count % 2 == 1)
                o.Add(0);
            var offset = o.Count;
            o.AddRange(data);
            return offset;
        }

        private static byte[] Slice(byte[] data, int offset, int length)
        {
            if (offset < 0 || length < 0 || offset + (long)length > data.Length)
                throw new InvalidDataException("Data out of range");
            var result = new byte[length];
            Array.Copy(data, offset, result, 0, length);
            return result;
        }

        private ushort U16(byte[] d, int p)
        {
            var b = Slice(d, p, 2);
            return (ushort)(little ? b[0] | (b[1] << 8) : (b[0] << 8) | b[1]);
        }

        private uint U32(byte[] d, int p)
        {
            var b = Slice(d, p, 4);
            return little ? (uint)(b[0] | (b[1] << 8) | (b[2] << 16) | (b[3] << 24)) : (uint)((b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3]);
        }

        private void Set16(List<byte> o, int p, int value)
        {
            o[p + (little ? 0 : 1)] = (byte)value;
            o[p + (little ? 1 : 0)] = (byte)(value >> 8);
        }

        private void Set32(List<byte> o, int p, long value)
        {
            for (var i = 0; i < 4; i++)
                o[p + (little ? i : 3 - i)] = (byte)(value >> (8 * i));
        }
    }
}
