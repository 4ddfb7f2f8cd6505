/*
 * Holds the identity a client presents to the CRM server: company, store, machine, user, password
 * and system. Each is a string property backed by a private field with no validation, so null and
 * empty values are stored as given. The class has no XmlRoot attribute or app code, so
 * XmlSerializer would name its root after the class rather than bfcrm_req.
 */
namespace CrmProj.Model
{
    /// <summary>
    /// CRM请求
    /// </summary>
    public class CrmAppReq_0000
    {
        #region 字段
        private string _company;
        public string COMPANY
        {
            get { return _company; }
            set { _company = value; }
        }
        private string _store;
        public string STORE
        {
            get { return _store; }
            set { _store = value; }
        }
        private string _machine;
        public string MACHINE
        {
            get { return _machine; }
            set { _machine = value; }
        }
        private string _bfcrm_user;
        public string BFCRM_USER
        {
            get { return _bfcrm_user; }
            set { _bfcrm_user = value; }
        }
        private string _password;
        public string PASSWORD
        {
            get { return _password; }
            set { _password = value; }
        }
        private string _system;
        public string SYSTEM
        {
            get { return _system; }
            set { _system = value; }
        }
        #endregion
    }
}
