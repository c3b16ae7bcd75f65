// Stand-in for C1.C1Zip (ComponentOne Zip, not available here), written over System.IO.Compression:
// only the members that JalreLia's BackupManager calls. Entry names use '/'; a folder entry ends
// with '/' and has the Directory attribute.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace C1.C1Zip
{
    public delegate void ZipProgressEventHandler(object sender, ZipProgressEventArgs e);

    public class ZipProgressEventArgs : EventArgs
    {
    }

    /// <summary>A zip file that is created or opened, changed through Entries and written by Close.</summary>
    public class C1ZipFile
    {
        private ZipArchive _archive;

        public event ZipProgressEventHandler Progress;

        /// <summary>Extract overwrites read-only files.</summary>
        public bool OverwriteReadOnly { get; set; }

        public C1ZipEntryCollection Entries { get; private set; }

        /// <summary>Creates a new, empty zip file (an existing one is replaced).</summary>
        public void Create(string fileName)
        {
            Close();
            Attach(new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite));
        }

        /// <summary>Opens an existing zip file (like C1Zip, it does not lock the file against other opens).</summary>
        public void Open(string fileName)
        {
            Close();
            Attach(new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite));
        }

        /// <summary>Writes the changes and closes the file.</summary>
        public void Close()
        {
            if (_archive != null)
                _archive.Dispose();
            _archive = null;
            Entries = null;
        }

        private void Attach(FileStream stream)
        {
            try
            {
                _archive = new ZipArchive(stream, ZipArchiveMode.Update);
            }
            catch
            {
                stream.Dispose();
                throw;
            }
            Entries = new C1ZipEntryCollection(this, _archive);
        }

        internal void OnProgress()
        {
            if (Progress != null)
                Progress(this, new ZipProgressEventArgs());
        }
    }

    public class C1ZipEntryCollection
    {
        private readonly C1ZipFile _owner;
        private readonly ZipArchive _archive;

        internal C1ZipEntryCollection(C1ZipFile owner, ZipArchive archive)
        {
            _owner = owner;
            _archive = archive;
        }

        public int Count { get { return _archive.Entries.Count; } }

        public C1ZipEntry this[int index] { get { return new C1ZipEntry(_archive.Entries[index]); } }

        /// <summary>Adds a file or folder under its own name.</summary>
        public void Add(string fileName)
        {
            Add(fileName, 0);
        }

        /// <summary>
        /// Adds a file or folder; the entry name keeps pathLevels parent folders of the path
        /// (Add(@"C:\a\Database\main.mdb", 1) gives "Database/main.mdb").
        /// </summary>
        public void Add(string fileName, int pathLevels)
        {
            char[] separators = { '\\', '/' };
            string path = fileName.TrimEnd(separators);
            string[] parts = path.Split(separators);
            string name = string.Join("/", parts.Skip(Math.Max(0, parts.Length - pathLevels - 1)));

            // an entry of the same name is replaced
            ZipArchiveEntry existing = _archive.GetEntry(Directory.Exists(path) ? name + "/" : name);
            if (existing != null)
                existing.Delete();

            if (Directory.Exists(path))
                _archive.CreateEntry(name + "/");
            else
                _archive.CreateEntryFromFile(path, name);

            _owner.OnProgress();
        }

        /// <summary>True when the zip file holds an entry of that name.</summary>
        public bool Contains(string entryName)
        {
            string name = entryName.Replace('\\', '/');
            return _archive.Entries.Any(e => string.Equals(e.FullName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Extracts the entry to the destination file.</summary>
        public void Extract(string entryName, string destFileName)
        {
            ZipArchiveEntry entry = Find(entryName);

            string folder = Path.GetDirectoryName(destFileName);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);

            FileInfo target = new FileInfo(destFileName);
            if (target.Exists && target.IsReadOnly && _owner.OverwriteReadOnly)
                target.IsReadOnly = false;

            entry.ExtractToFile(destFileName, true);
            _owner.OnProgress();
        }

        public void Remove(string entryName)
        {
            Find(entryName).Delete();
        }

        private ZipArchiveEntry Find(string entryName)
        {
            string name = entryName.Replace('\\', '/');
            ZipArchiveEntry entry = _archive.Entries.FirstOrDefault(e => string.Equals(e.FullName, name, StringComparison.OrdinalIgnoreCase));
            if (entry == null)
                throw new FileNotFoundException("Eintrag nicht im Archiv: " + entryName);
            return entry;
        }
    }

    public class C1ZipEntry
    {
        internal C1ZipEntry(ZipArchiveEntry entry)
        {
            FileName = entry.FullName;
            Attributes = FileName.EndsWith("/") ? FileAttributes.Directory : FileAttributes.Archive;
        }

        public string FileName { get; private set; }

        public FileAttributes Attributes { get; private set; }
    }
}
