/*
 * Holds the session id and server time from loading the station's session, as string properties
 * over private fields. The time property is spelled CURRENT_TIEM, and XmlSerializer would use that
 * spelling as the element name.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 载入主营机器信息(取一次session值)
    /// </summary>
    public class CrmAppResp_0000
    {
        #region 字段
        private string _session_id;
        public string SESSION_ID
        {
            get { return _session_id; }
            set { _session_id = value; }
        }
        private string _current_time;
        public string CURRENT_TIEM
        {
            get { return _current_time; }
            set { _current_time = value; }
        }
        #endregion
    }
}
