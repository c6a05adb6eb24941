using System;
using System.IO;

namespace SX_PDF_LIB_NET
{
    class CFieldItem : IFieldItem
    {
        internal unsafe SX_PDF_LIB.IFieldItem* m_pNObj;

        internal unsafe CFieldItem(SX_PDF_LIB.IFieldItem* pNObj)
        {
            m_pNObj = pNObj;
        }

        public IFieldControls Controls
        {
            get { throw new System.NotImplementedException(); }
        }

        public string Description
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IActions GetActions(PDF_EVENT_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public string Name
        {
            get { throw new System.NotImplementedException(); }
        }

        public bool NoExport
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool ReadOnly
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool Required
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CFieldControls : IFieldControls
    {
        private unsafe SX_PDF_LIB.IFieldControls* m_pNObj;

        internal unsafe CFieldControls(SX_PDF_LIB.IFieldControls* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IFormControl GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }
}
