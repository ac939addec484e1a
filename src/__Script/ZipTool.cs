/// <summary>
/// Declares a static UnZip method that takes a source path and a target directory.
/// </summary>
public class ZipTool
{
    public static void UnZip(string sourcePath,string targetDirPath)
    {
    }
}
