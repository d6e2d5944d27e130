/*
 * Bundles an integer id, a type string and a payload object into one sealed item; the id is fixed
 * by the constructor, while the type and payload can be replaced later.
 */
using System;

namespace Agilent.TMFramework.Connectivity.WorkQueue
{
    public sealed class WorkItem
    {
        #region Private fields
        private object _payload = null;
        private int _id = -1;
        private string _type = string.Empty;
        #endregion

        #region public constructors
        /// <summary>
        /// Stores the arguments as given, with no null or range checks, so the field initializers
        /// above are always overwritten.
        /// </summary>
        public WorkItem(int id, string type, object payload)
        {
            _id = id;
            _type = type;
            _payload = payload;
        }
        #endregion

        #region public properties
        public int Id
        {
            get { return _id; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public object Payload
        {
            get { return _payload; }
            set { _payload = value; }
        }
        #endregion public properties
    }
}
