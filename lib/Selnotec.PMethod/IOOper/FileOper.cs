using System.IO;
using System.Text;

namespace Selnotec.PMethod.IOOper
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public class FileOper
    {
        /// <summary>
        /// 读出整个文本文件（模板为 UTF-8，带 BOM 时按 BOM）
        /// </summary>
        public static string OpenFile(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }

        /// <summary>
        /// 删除目录下的文件，不存在时不做事
        /// </summary>
        public static void DeleteFile(string folder, string fileName)
        {
            string path = Path.Combine(folder, fileName);
            if (File.Exists(path))
                File.Delete(path);
        }
    }
}
