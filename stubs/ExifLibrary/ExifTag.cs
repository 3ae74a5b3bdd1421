// Stand-in for ExifLibrary.ExifTag: the EXIF tags the program sets (their TIFF tag numbers in IFD0)
namespace ExifLibrary
{
    public enum ExifTag
    {
        Software = 0x0131
    }
}
