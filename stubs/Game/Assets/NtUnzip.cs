// Stand-in for the game's asset and download system (not the real one): unzips a patch archive with SharpZipLib, an entry a frame.
using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UniSDK;

namespace TelreVan
{
    public class NtUnzip
    {
        public static readonly NtUnzip Instance = new NtUnzip();

        int m_Generation;

        // Stops the unzip under way; it ends with Code.Cancel.
        public void Clear()
        {
            m_Generation++;
        }

        // Extracts every file entry of xZipPath under xOutDir, then calls xCallback.OnFinished with the result.
        public IEnumerator Unzip(string xZipPath, string xOutDir, UnzipCallback xCallback)
        {
            int generation = m_Generation;
            Code code = Code.UnZipSucess;
            string message = "";
            ZipFile zip = null;
            try
            {
                zip = new ZipFile(xZipPath);
            }
            catch (Exception e)
            {
                code = Code.UnZipOpenFileError;
                message = e.Message;
            }
            if (zip != null)
            {
                string root = Path.GetFullPath(xOutDir) + Path.DirectorySeparatorChar;
                foreach (ZipEntry entry in zip)
                {
                    if (generation != m_Generation)
                    {
                        code = Code.Cancel;
                        break;
                    }
                    if (!entry.IsFile || (xCallback != null && !xCallback.OnPreUnzip(entry))) continue;
                    string target = Path.GetFullPath(Path.Combine(root, entry.Name));
                    if (!target.StartsWith(root))
                    {
                        code = Code.UnZipFileNameError;
                        message = entry.Name;
                        break;
                    }
                    code = Extract(zip, entry, target, out message);
                    if (code != Code.UnZipSucess) break;
                    xCallback?.OnPostUnzip?.Invoke(entry);
                    yield return null;
                }
                zip.Close();
            }
            xCallback?.OnFinished?.Invoke(code, message);
        }

        static Code Extract(ZipFile zip, ZipEntry entry, string target, out string message)
        {
            message = "";
            Stream input;
            try
            {
                input = zip.GetInputStream(entry);
            }
            catch (Exception e)
            {
                message = e.Message;
                return Code.UnZipFileDataError;
            }
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                using (input)
                using (FileStream output = File.Create(target))
                {
                    input.CopyTo(output);
                }
                return Code.UnZipSucess;
            }
            catch (ZipException e)
            {
                message = e.Message;
                return Code.UnZipFileDataError;
            }
            catch (Exception e)
            {
                message = e.Message;
                return Code.UnZipFileStreamError;
            }
        }
    }
}
