/*
 * Holds the url, checksum, file name and cargo of a file that comes with a product message; all
 * are set once in the constructor. Nothing here downloads the file or checks the checksum.
 */
using System.Collections;

namespace Evsarix.VirtualStore
{
  /// <summary>
  /// A file that comes with a product message.
  /// </summary>
  public class Attachment
  {
    public Attachment (string url, string checksum, string fileName, Hashtable cargo)
    {
      Url = url;
      Checksum = checksum;
      FileName = fileName;
      Cargo = cargo;
    }

    #region Properties

    public string Url { get; private set; }

    public string Checksum { get; private set; }

    public string FileName { get; private set; }

    public Hashtable Cargo { get; private set; }

    #endregion Properties
  }
}
