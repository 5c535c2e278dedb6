// Stand-in for the AlphaFS library (Alphaleonis.Win32.Filesystem), which does not run on Linux:
// the members the code calls, forwarded to System.IO.
namespace Alphaleonis.Win32.Filesystem
{
    using SIO = System.IO;

    public static class File
    {
        public static bool Exists(string path) { return SIO.File.Exists(path); }
        public static void Delete(string path) { SIO.File.Delete(path); }
        public static byte[] ReadAllBytes(string path) { return SIO.File.ReadAllBytes(path); }
        public static void WriteAllBytes(string path, byte[] bytes) { SIO.File.WriteAllBytes(path, bytes); }
        public static void WriteAllText(string path, string contents) { SIO.File.WriteAllText(path, contents); }
        public static void AppendAllText(string path, string contents) { SIO.File.AppendAllText(path, contents); }
        public static SIO.StreamReader OpenText(string path) { return SIO.File.OpenText(path); }
        public static SIO.FileStream Open(string path, SIO.FileMode mode) { return SIO.File.Open(path, mode); }
        public static SIO.FileStream Open(string path, SIO.FileMode mode, SIO.FileAccess access, SIO.FileShare share) { return SIO.File.Open(path, mode, access, share); }
        public static long GetSize(string path) { return new SIO.FileInfo(path).Length; }
    }

    public sealed class FileInfo
    {
        private readonly SIO.FileInfo _fileInfo;
        public FileInfo(string fileName) { _fileInfo = new SIO.FileInfo(fileName); }
        public string FullName { get { return _fileInfo.FullName; } }
        public long Length { get { return _fileInfo.Length; } }
        /// <summary>
        /// Gives a System.IO.DirectoryInfo in this stub, whereas the FileInfo.Directory of AlphaFS
        /// gives the library's own DirectoryInfo type.
        /// </summary>
        public SIO.DirectoryInfo Directory { get { return _fileInfo.Directory; } }
        public void Delete() { _fileInfo.Delete(); }
        public SIO.FileStream Open(SIO.FileMode mode, SIO.FileAccess access, SIO.FileShare share) { return _fileInfo.Open(mode, access, share); }
        public override string ToString() { return _fileInfo.ToString(); }
    }

    public static class Path
    {
        public static string Combine(string path1, string path2) { return SIO.Path.Combine(path1, path2); }
        public static string GetDirectoryName(string path) { return SIO.Path.GetDirectoryName(path); }
        public static string GetExtension(string path) { return SIO.Path.GetExtension(path); }
        public static string GetFileNameWithoutExtension(string path) { return SIO.Path.GetFileNameWithoutExtension(path); }
    }
}
