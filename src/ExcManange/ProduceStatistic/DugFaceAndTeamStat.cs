/*
 * Holds one statistics row (WkSctnName, CoalFaceName, TeamCout, TunType, DugTeamName, WorkPlace
 * and a DateTime text) and writes it to the table named by
 * ZipClassName.GetLayerFullName(EnumLayerName.tunelface). The constructor that is used decides
 * what SaveToDB does. The parameterless constructor marks the object as new, so the first save
 * inserts a row. The string constructor sets WorkPlace and marks the object as existing, so saves
 * update the row found by WorkPlace and DateTime. AddParameters supplies the same seven parameters
 * to either command.
 */
namespace IXVOTEC.MSRP.ExcManange.ProduceStatistic
{
    using IXVOTEC.MSRP.SystemConfig;
    using IXVOTEC.MSRP.ZipName;
    using System;
    using System.Data.SqlClient;

    public class DugFaceAndTeamStat
    {
        /// <summary>
        /// Each field maps one-to-one onto a table column; AddParameters sends the string fields
        /// with null replaced by an empty string.
        /// </summary>
        private string m_CoalFaceName = string.Empty;
        /// <summary>
        /// This is stored as text, not as System.DateTime, and together with WorkPlace it forms the
        /// update key.
        /// </summary>
        private string m_DateTime = string.Empty;
        private string m_DugTeamName = string.Empty;
        /// <summary>
        /// Decides between INSERT and UPDATE in SaveToDB, and is cleared after the first insert.
        /// </summary>
        private bool m_IsNew = false;
        private int m_TeamCout = 0;
        private string m_TunType = string.Empty;
        private string m_WkSctnName = string.Empty;
        private string m_WorkPlace = string.Empty;

        public DugFaceAndTeamStat()
        {
            this.m_IsNew = true;
        }

        public DugFaceAndTeamStat(string pDugFaceName)
        {
            this.m_IsNew = false;
            this.m_WorkPlace = pDugFaceName;
        }

        public string CoalFaceName
        {
            get
            {
                return this.m_CoalFaceName;
            }
            set
            {
                this.m_CoalFaceName = value;
            }
        }

        public string DateTime
        {
            get
            {
                return this.m_DateTime;
            }
            set
            {
                this.m_DateTime = value;
            }
        }

        public string DugTeamName
        {
            get
            {
                return this.m_DugTeamName;
            }
            set
            {
                this.m_DugTeamName = value;
            }
        }

        public int TeamCout
        {
            get
            {
                return this.m_TeamCout;
            }
            set
            {
                this.m_TeamCout = value;
            }
        }

        public string TunType
        {
            get
            {
                return this.m_TunType;
            }
            set
            {
                this.m_TunType = value;
            }
        }

        public string WkSctnName
        {
            get
            {
                return this.m_WkSctnName;
            }
            set
            {
                this.m_WkSctnName = value;
            }
        }

        public string WorkPlace
        {
            get
            {
                return this.m_WorkPlace;
            }
            set
            {
                this.m_WorkPlace = value;
            }
        }

        /// <summary>
        /// Returns true only when exactly one row is affected. For example, a new object's first
        /// save inserts 1 row and returns true, and its next save runs the update. An update that
        /// matches 0 rows, or 2 rows, returns false even though the 2 rows were changed.
        /// </summary>
        public bool SaveToDB()
        {
            try
            {
                // Only the column values are parameters; the table name is joined into the SQL
                // text.
                string layerFullName = ZipClassName.GetLayerFullName(EnumLayerName.tunelface);
                string insertText = "Insert into " + layerFullName + " (WkSctnName,CoalFaceName,TeamCout,TunType,DugTeamName,WorkPlace,DateTime) Values(@WkSctnName,@CoalFaceName,@TeamCout,@TunType,@DugTeamName,@WorkPlace,@DateTime)";
                // SET and WHERE use the same @WorkPlace and @DateTime values. Changing either
                // property therefore moves the update to a different row rather than renaming the
                // existing one.
                string updateText = "Update " + layerFullName + " Set WkSctnName=@WkSctnName,CoalFaceName=@CoalFaceName,TeamCout=@TeamCout,TunType=@TunType,DugTeamName=@DugTeamName,WorkPlace=@WorkPlace,DateTime=@DateTime Where WorkPlace=@WorkPlace And DateTime=@DateTime";
                int result = -1;
                using (SqlConnection connection = new SqlConnection(MSRPBaseConfig.Instance.MSRPDBConnString))
                {
                    connection.Open();
                    if (this.m_IsNew)
                    {
                        // The flag is cleared only if ExecuteNonQuery returns. If the insert
                        // throws, the flag stays true and the next save retries the insert.
                        result = this.AddParameters(new SqlCommand(insertText, connection)).ExecuteNonQuery();
                        this.m_IsNew = false;
                    }
                    else
                    {
                        result = this.AddParameters(new SqlCommand(updateText, connection)).ExecuteNonQuery();
                    }
                    connection.Close();
                }
                return (result == 1);
            }
            catch
            {
                // Any failure, including configuration, opening the connection or running the
                // command, is reported only as false, with no detail.
                return false;
            }
        }

        /// <summary>
        /// Adds all seven parameters to the given command and returns that command, so the call can
        /// be chained with ExecuteNonQuery. AddWithValue infers each parameter's SQL type from the
        /// value's .NET type.
        /// </summary>
        private SqlCommand AddParameters(SqlCommand command)
        {
            command.Parameters.AddWithValue("@WkSctnName", this.m_WkSctnName ?? string.Empty);
            command.Parameters.AddWithValue("@CoalFaceName", this.m_CoalFaceName ?? string.Empty);
            // This is an int field, so it never needs the null replacement applied to the strings.
            command.Parameters.AddWithValue("@TeamCout", this.m_TeamCout);
            command.Parameters.AddWithValue("@TunType", this.m_TunType ?? string.Empty);
            command.Parameters.AddWithValue("@DugTeamName", this.m_DugTeamName ?? string.Empty);
            command.Parameters.AddWithValue("@WorkPlace", this.m_WorkPlace ?? string.Empty);
            command.Parameters.AddWithValue("@DateTime", this.m_DateTime ?? string.Empty);
            return command;
        }
    }
}
