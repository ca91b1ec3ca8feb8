using System.IO;
using System.Linq;

/// <summary>
/// The language folders of one skin: the connection is the folder that holds one sub-folder per
/// culture name.
/// </summary>
public sealed class FolderSkinBll
{
    private readonly string _root;

    public FolderSkinBll(string connection)
    {
        _root = connection;
    }

    public string[] GetClonedFolders()
    {
        return Directory.GetDirectories(_root).Select(Path.GetFileName).ToArray();
    }

    /// <summary>
    /// Copies the folder <paramref name="from"/> to a new folder <paramref name="to"/>.
    /// </summary>
    public bool ChangeCultureCloned(string from, string to)
    {
        string target = Path.Combine(_root, to);
        if (Directory.Exists(target))
        {
            return false;
        }

        CopyFolder(Path.Combine(_root, from), target);
        return true;
    }

    public bool RenameFolder(string oldFolder, string newFolder)
    {
        string source = Path.Combine(_root, oldFolder);
        string target = Path.Combine(_root, newFolder);
        if (!Directory.Exists(source) || Directory.Exists(target))
        {
            return false;
        }

        Directory.Move(source, target);
        return true;
    }

    public void DeleteFolder(string folder)
    {
        Directory.Delete(Path.Combine(_root, folder), true);
    }

    /// <summary>
    /// Adds one more copy of the folder beside it, named "folder (n)".
    /// </summary>
    public void AddNewClonedFolder(string folder)
    {
        int n = 1;
        while (Directory.Exists(Path.Combine(_root, folder + " (" + n + ")")))
        {
            n++;
        }

        CopyFolder(Path.Combine(_root, folder), Path.Combine(_root, folder + " (" + n + ")"));
    }

    private static void CopyFolder(string source, string target)
    {
        Directory.CreateDirectory(target);
        foreach (string file in Directory.GetFiles(source))
        {
            File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
        }

        foreach (string folder in Directory.GetDirectories(source))
        {
            CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
        }
    }
}
