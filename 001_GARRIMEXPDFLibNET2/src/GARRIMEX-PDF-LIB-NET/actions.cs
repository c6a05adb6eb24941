using System;
using System.IO;

namespace SX_PDF_LIB_NET
{
    class CLinkDest : ILinkDest
    {
        internal unsafe SX_PDF_LIB.ILinkDest* m_pNObj;

        internal unsafe CLinkDest(SX_PDF_LIB.ILinkDest* pNObj)
        {
            m_pNObj = pNObj;
        }

        public string ExtDest
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool ExtLink
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IActions GetActions(PDF_EVENT_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public PDF_LinkDestPage LocDest
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CActions : IActions
    {
        private unsafe SX_PDF_LIB.IActions* m_pNObj;

        internal unsafe CActions(SX_PDF_LIB.IActions* pNObj)
        {
            m_pNObj = pNObj;
        }

        public ulong Add(PDF_ACTION_TYPE eType)
        {
            throw new System.NotImplementedException();
        }

        public ulong Count
        {
            get { throw new System.NotImplementedException(); }
        }

        public IAction GetItem(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }

        public ulong IndexOf(IAction pAction)
        {
            throw new System.NotImplementedException();
        }

        public void Remove(ulong iIndex)
        {
            throw new System.NotImplementedException();
        }
    }

    class CAction : IAction
    {
        internal unsafe SX_PDF_LIB.IAction* m_pNObj;

        internal unsafe CAction(SX_PDF_LIB.IAction* pNObj)
        {
            m_pNObj = pNObj;
        }

        public bool Execute()
        {
            throw new System.NotImplementedException();
        }

        public PDF_ACTION_TYPE Type
        {
            get { throw new System.NotImplementedException(); }
        }
    }

    class CActionGoto : CAction, IActionGoto
    {
        internal unsafe CActionGoto(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public PDF_LinkDestPage Destination
        {
            set { throw new System.NotImplementedException(); }
            get { throw new System.NotImplementedException(); }
        }
    }

    class CActionGotoE : CAction, IActionGotoE
    {
        internal unsafe CActionGotoE(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public PDF_LinkDestPage Destination
        {
            set { throw new System.NotImplementedException(); }
            get { throw new System.NotImplementedException(); }
        }

        public string FileName
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void GetData(Stream pData)
        {
            throw new System.NotImplementedException();
        }

        public void SetData(Stream pData)
        {
            throw new System.NotImplementedException();
        }
    }

    class CActionGotoR : CAction, IActionGotoR
    {
        internal unsafe CActionGotoR(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public PDF_LinkDestPage Destination
        {
            set { throw new System.NotImplementedException(); }
            get { throw new System.NotImplementedException(); }
        }

        public string Path
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CActionHide : CAction, IActionHide
    {
        internal unsafe CActionHide(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public IAnnotationsList GetList()
        {
            throw new System.NotImplementedException();
        }

        public bool Hide
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CActionImportData : CAction, IActionImportData
    {
        internal unsafe CActionImportData(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public string FilePath
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void GetData(Stream pData)
        {
            throw new System.NotImplementedException();
        }

        public void SetData(Stream pData)
        {
            throw new System.NotImplementedException();
        }
    }

    class CActionJS : CAction, IActionJS
    {
        internal unsafe CActionJS(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public string Script
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CActionLaunch : CAction, IActionLaunch
    {
        internal unsafe CActionLaunch(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public string DefaultDir
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string FilePath
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool NewWindow
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string Params
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CActionMovie : CAction, IActionMovie
    {
        internal unsafe CActionMovie(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public PDF_MOVIE_OPERATION Operation
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string Title
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CActionNamed : CAction, IActionNamed
    {
        internal unsafe CActionNamed(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public string Name
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CActionRendition : CAction, IActionRendition
    {
        internal unsafe CActionRendition(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public int Operation
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string Script
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CActionResetForm : CAction, IActionResetForm
    {
        internal unsafe CActionResetForm(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public bool Exclude
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IFieldsList GetList()
        {
            throw new System.NotImplementedException();
        }
    }

    class CActionSetLayerGroupState : CAction, IActionSetLayerGroupState
    {
        internal unsafe CActionSetLayerGroupState(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public ILayerGroupsList GetOffList()
        {
            throw new System.NotImplementedException();
        }

        public ILayerGroupsList GetOnList()
        {
            throw new System.NotImplementedException();
        }

        public ILayerGroupsList GetToggleList()
        {
            throw new System.NotImplementedException();
        }
    }

    class CActionSound : CAction, IActionSound
    {
        internal unsafe CActionSound(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public void GetData(Stream pWavStream)
        {
            throw new System.NotImplementedException();
        }

        public bool Mix
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool Repeat
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public void SetData(Stream pWavStream)
        {
            throw new System.NotImplementedException();
        }

        public bool Synchronous
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double Volume
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CActionSubmitForm : CAction, IActionSubmitForm
    {
        internal unsafe CActionSubmitForm(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public void Export(System.IO.Stream pStream)
        {
            throw new System.NotImplementedException();
        }

        public PDF_FDF_OPTIONS Flags
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public IFieldsList GetList()
        {
            throw new System.NotImplementedException();
        }

        public PDF_SUBMIT_FORMAT SubmitFormat
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public PDF_SUBMIT_METHOD SumbitMethod
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string URL
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CActionTrans : CAction, IActionTrans
    {
        internal unsafe CActionTrans(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public int TransitionDimension
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public int TransitionDirection
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double TransitionDirectionAngle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double TransitionDuration
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public double TransitionScale
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public int TransitionStyle
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    class CActionURI : CAction, IActionURI
    {
        internal unsafe CActionURI(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public bool IsMap
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public string URI
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }
}
