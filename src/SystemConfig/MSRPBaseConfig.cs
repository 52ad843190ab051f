/*
 * Creates one shared instance on first use, which reads the MSRPDB connection string from the
 * configuration once and then returns that same string on every later call.
 */
using System.Configuration;

namespace IXVOTEC.MSRP.SystemConfig
{
    /// <summary>
    /// 系统基本配置，读自程序的 App.config
    /// </summary>
    public class MSRPBaseConfig
    {
        private static MSRPBaseConfig m_Instance;
        private readonly string m_MSRPDBConnString;

        private MSRPBaseConfig()
        {
            // OpenExeConfiguration adds ".config" to the path of the assembly that holds this
            // class, so that assembly's own config file is read.
            Configuration pConfig = ConfigurationManager.OpenExeConfiguration(typeof(MSRPBaseConfig).Assembly.Location);
            // If there is no MSRPDB entry, the lookup gives null and this line throws, so Instance
            // throws and m_Instance stays null for a retry.
            m_MSRPDBConnString = pConfig.ConnectionStrings.ConnectionStrings["MSRPDB"].ConnectionString;
        }

        /// <summary>
        /// 唯一实例
        /// </summary>
        public static MSRPBaseConfig Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new MSRPBaseConfig();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// 矿井数据库的连接字符串
        /// </summary>
        public string MSRPDBConnString
        {
            get { return m_MSRPDBConnString; }
        }
    }
}
