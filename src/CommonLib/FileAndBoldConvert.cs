using System.IO;

namespace IXVOTEC.MSRP.CommonLib
{
    /// <summary>
    /// 文件与数据库二进制内容之间的转换
    /// </summary>
    public static class FileAndBoldConvert
    {
        /// <summary>
        /// 读出文件的全部内容
        /// </summary>
        /// <param name="pFileName">文件名</param>
        /// <returns>文件内容</returns>
        public static byte[] FileToBlod(string pFileName)
        {
            return File.ReadAllBytes(pFileName);
        }

        /// <summary>
        /// 把内容写成文件
        /// </summary>
        /// <param name="pContent">文件内容</param>
        /// <param name="pFileName">文件名</param>
        /// <returns>写成返回 true，写不成返回 false</returns>
        public static bool BlodToFile(byte[] pContent, string pFileName)
        {
            try
            {
                File.WriteAllBytes(pFileName, pContent);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
