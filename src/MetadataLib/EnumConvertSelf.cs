/*
 * Turns a stored mining-method code into its display name by indexing a fixed table of six names.
 */
namespace IXVOTEC.MSRP.MetadataLib
{
    /// <summary>
    /// 元数据代码与名称的转换
    /// </summary>
    public static class EnumConvertSelf
    {
        private static readonly string[] m_ExcMethodNames = { "综采", "综放", "高档普采", "普采", "炮采", "未知" };

        /// <summary>
        /// 取采煤方法的名称
        /// </summary>
        /// <param name="pExcMethod">采煤方法代码；未填时为 5</param>
        /// <returns>采煤方法名称</returns>
        public static string GetEnumExcMethod(int pExcMethod)
        {
            // Codes outside 0–5 fall back to 5, the last name; for example, -1 and 6 both return
            // it.
            if (pExcMethod < 0 || pExcMethod >= m_ExcMethodNames.Length)
            {
                pExcMethod = 5;
            }
            return m_ExcMethodNames[pExcMethod];
        }
    }
}
