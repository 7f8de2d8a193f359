/*
 * Writes a directory tree into one zip archive with SharpZipLib. The public method creates the
 * output file and sets the level, then the private recursive overload adds each file of a folder
 * before descending into its subfolders. One ZipOutputStream and one read buffer serve the whole
 * recursion. Entry names come from cutting the starting folder off each file's directory path.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using ICSharpCode.SharpZipLib.Zip;

namespace SymeRo.SaveOpen
{
    class ZipFolder
    {
        //使用sharpziplib（C#版本的zip类库）实现压缩
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CompressDirectory(string dirPath, string fileName, int level, int bufferSize)
        {
            byte[] buffer = new byte[bufferSize];//BUFFER_SIZE
            //声明压缩文件的输出流，sharpziplib使用的是ZipOutputStream输出流（类似的还有GZipOutputStream和TarOutputStream）
            using (ZipOutputStream s = new ZipOutputStream(File.Create(fileName)))
            {
                s.SetLevel(level); //设置压缩质量与压缩速度的平衡点（0-9，0最差压缩速度最好，9相反）
                // Passing dirPath as both root and path makes files at the top level get bare
                // names.
                CompressDirectory(dirPath, dirPath, s, buffer);
                // Finish is important to ensure trailing information for a Zip file is appended.  Without this
                // the created file would be invalid.
                s.Finish();
                // Close is important to wrap things up and unlock the file.
                s.Close();
                s.Dispose();
            }
        }
        //压缩文件夹（子目录方式[递归]实现压缩）
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CompressDirectory(string root, string path, ZipOutputStream s, byte[] buffer)
        {
            //先压缩文件
            string[] files = Directory.GetFiles(path);
            //再压缩目录
            string[] dirs = Directory.GetDirectories(path);
            //可以修改StreamName来区分压缩的是文件还是文件夹。
            string StreamName = path.Replace(root, "");
            // Example: root C:\data and path C:\data\sub give \sub, which becomes /sub, so file
            // x.txt is stored as /sub/x.txt. At the root the name is empty and the file is stored
            // as x.txt.
            if (!string.IsNullOrEmpty(StreamName))
            {
                StreamName = StreamName.Replace(@"\", @"/");
            }
            //枚举path路径下所有文件
            for (int i = 0; i < files.Length; i++)
            {
                string item = files[i];
                string PutFileName = string.Empty;
                if (!string.IsNullOrEmpty(StreamName))
                {
                    PutFileName = StreamName + @"/" + Path.GetFileName(item);
                }
                else
                {
                    PutFileName = Path.GetFileName(item);
                }
                ZipEntry entry = new ZipEntry(PutFileName);
                // Each entry is stamped with the time of compression, not the file's own
                // modification time.
                entry.DateTime = DateTime.Now;
                s.PutNextEntry(entry);
                entry.IsUnicodeText = true;
                using (var fs = File.OpenRead(item))
                {
                    int sourceBytes;
                    // The loop stops when Read returns 0 at end of file; that final pass writes
                    // zero bytes.
                    do
                    {
                        sourceBytes = fs.Read(buffer, 0, buffer.Length);
                        s.Write(buffer, 0, sourceBytes);
                    } while (sourceBytes > 0);
                }
            }
            //递归调用本身方法进行完成子目录的压缩动作
            foreach (string dir in dirs)
            {
                // Only files create entries, so a folder with no files anywhere below it leaves
                // nothing in the archive.
                CompressDirectory(root, dir, s, buffer);
            }
        }
    }
}
