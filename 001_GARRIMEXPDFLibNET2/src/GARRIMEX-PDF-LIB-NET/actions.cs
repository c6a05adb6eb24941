using System;
using System.IO;
using Engine = SX_PDF_LIB.Engine;

namespace SX_PDF_LIB_NET
{
    class CLinkDest : ILinkDest
    {
        internal unsafe SX_PDF_LIB.ILinkDest* m_pNObj;

        internal unsafe CLinkDest(SX_PDF_LIB.ILinkDest* pNObj)
        {
            m_pNObj = pNObj;
        }

        // A remote destination's file; else the name of a named destination (null for an explicit one).
        public unsafe string ExtDest
        {
            get { return ExtLink ? Engine.Get<string>(m_pNObj, "/A/F") : Engine.DestName(m_pNObj, Engine.DestKey(m_pNObj, false)); }
            set { if (ExtLink) { Engine.Set(m_pNObj, "/A/F", value); } else { Engine.SetBytes(m_pNObj, Engine.DestKey(m_pNObj, true), value); } }
        }

        public unsafe bool ExtLink { get { return Engine.Get<string>(m_pNObj, "/A/S") == "GoToR"; } set { Engine.SetExtLink(m_pNObj, value); } }

        public unsafe IActions GetActions(PDF_EVENT_TYPE eType) { return new CActions(Engine.Actions(m_pNObj, eType)); }

        public unsafe PDF_LinkDestPage LocDest { get { return Engine.GetDest(m_pNObj, Engine.DestKey(m_pNObj, false)); } set { Engine.SetDest(m_pNObj, Engine.DestKey(m_pNObj, true), value); } }
    }

    class CActions : IActions
    {
        private unsafe SX_PDF_LIB.IActions* m_pNObj;

        internal unsafe CActions(SX_PDF_LIB.IActions* pNObj)
        {
            m_pNObj = pNObj;
        }

        public unsafe ulong Add(PDF_ACTION_TYPE eType) { return Engine.ChainInsert(m_pNObj, Engine.ChainCount(m_pNObj), eType); }

        public unsafe ulong Count { get { return Engine.ChainCount(m_pNObj); } }

        public unsafe IAction GetItem(ulong iIndex)
        {
            SX_PDF_LIB.IAction* p = Engine.ChainItem<SX_PDF_LIB.IAction>(m_pNObj, iIndex);
            switch (Engine.ActionType(p))
            {
                case PDF_ACTION_TYPE.PDF_ACTION_GOTO: return new CActionGoto(p);
                case PDF_ACTION_TYPE.PDF_ACTION_GOTOREMOTE: return new CActionGotoR(p);
                case PDF_ACTION_TYPE.PDF_ACTION_GOTOEMBEDDED: return new CActionGotoE(p);
                case PDF_ACTION_TYPE.PDF_ACTION_LAUNCH: return new CActionLaunch(p);
                case PDF_ACTION_TYPE.PDF_ACTION_URI: return new CActionURI(p);
                case PDF_ACTION_TYPE.PDF_ACTION_SOUND: return new CActionSound(p);
                case PDF_ACTION_TYPE.PDF_ACTION_MOVIE: return new CActionMovie(p);
                case PDF_ACTION_TYPE.PDF_ACTION_HIDE: return new CActionHide(p);
                case PDF_ACTION_TYPE.PDF_ACTION_NAMED: return new CActionNamed(p);
                case PDF_ACTION_TYPE.PDF_ACTION_SUBMITFORM: return new CActionSubmitForm(p);
                case PDF_ACTION_TYPE.PDF_ACTION_RESETFORM: return new CActionResetForm(p);
                case PDF_ACTION_TYPE.PDF_ACTION_IMPORTDATA: return new CActionImportData(p);
                case PDF_ACTION_TYPE.PDF_ACTION_JAVASCRIPT: return new CActionJS(p);
                case PDF_ACTION_TYPE.PDF_ACTION_SETOCGSTATE: return new CActionSetLayerGroupState(p);
                case PDF_ACTION_TYPE.PDF_ACTION_RENDITION: return new CActionRendition(p);
                case PDF_ACTION_TYPE.PDF_ACTION_TRANSITION: return new CActionTrans(p);
                default: return new CAction(p);
            }
        }

        public unsafe ulong IndexOf(IAction pAction) { return Engine.ChainIndexOf(m_pNObj, ((CAction)pAction).m_pNObj); }

        public unsafe void Remove(ulong iIndex) { Engine.ChainRemove(m_pNObj, iIndex); }
    }

    class CAction : IAction
    {
        internal unsafe SX_PDF_LIB.IAction* m_pNObj;

        internal unsafe CAction(SX_PDF_LIB.IAction* pNObj)
        {
            m_pNObj = pNObj;
        }

        // ResetForm, Hide, SetOCGState and ImportData act on the document; the others need a viewer, a
        // browser or the OS and return false.
        public unsafe bool Execute() { return Engine.Execute(m_pNObj); }

        public unsafe PDF_ACTION_TYPE Type { get { return Engine.ActionType(m_pNObj); } }
    }

    class CActionGoto : CAction, IActionGoto
    {
        internal unsafe CActionGoto(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_LinkDestPage Destination { set { Engine.SetDest(m_pNObj, "/D", value); } get { return Engine.GetDest(m_pNObj, "/D"); } }
    }

    // The target is the embedded file /T /N; its data travels in the action's file specification /F.
    class CActionGotoE : CAction, IActionGotoE
    {
        internal unsafe CActionGotoE(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_LinkDestPage Destination { set { Engine.SetDest(m_pNObj, "/D", value); } get { return Engine.GetDest(m_pNObj, "/D"); } }

        public unsafe string FileName { get { return Engine.Get<string>(m_pNObj, "/T/N"); } set { Engine.SetName(m_pNObj, "/T/R", "C"); Engine.Set(m_pNObj, "/T/N", value); } }

        public unsafe void GetData(Stream pData) { Engine.GetData(m_pNObj, "/F/EF/F", CIStreamWrapper.Create(pData)); }

        public unsafe void SetData(Stream pData) { Engine.SetData(Engine.FileSpec(m_pNObj), "/F/EF/F", CIStreamWrapper.Create(pData)); }
    }

    class CActionGotoR : CAction, IActionGotoR
    {
        internal unsafe CActionGotoR(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_LinkDestPage Destination { set { Engine.SetDest(m_pNObj, "/D", value); } get { return Engine.GetDest(m_pNObj, "/D"); } }

        public unsafe string Path { get { return Engine.Get<string>(m_pNObj, "/F"); } set { Engine.Set(m_pNObj, "/F", value); } }
    }

    class CActionHide : CAction, IActionHide
    {
        internal unsafe CActionHide(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe IAnnotationsList GetList() { return new CAnnotationsList(Engine.ListAt<SX_PDF_LIB.IAnnotationsList>(m_pNObj, "/T")); }

        // /H is true when missing.
        public unsafe bool Hide { get { return Engine.Get<string>(m_pNObj, "/H") == null || Engine.Get<bool>(m_pNObj, "/H"); } set { Engine.Set(m_pNObj, "/H", value); } }
    }

    // The data is the embedded file of the file specification /F; without it the file at its path.
    class CActionImportData : CAction, IActionImportData
    {
        internal unsafe CActionImportData(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe string FilePath { get { return Engine.Get<string>(Engine.FileSpec(m_pNObj), "/F/F"); } set { Engine.Set(Engine.FileSpec(m_pNObj), "/F/F", value); } }

        public unsafe void GetData(Stream pData) { Engine.GetData(m_pNObj, "/F/EF/F", CIStreamWrapper.Create(pData)); }

        public unsafe void SetData(Stream pData) { Engine.SetData(Engine.FileSpec(m_pNObj), "/F/EF/F", CIStreamWrapper.Create(pData)); }
    }

    class CActionJS : CAction, IActionJS
    {
        internal unsafe CActionJS(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe string Script { get { return Engine.Get<string>(m_pNObj, "/JS"); } set { Engine.Set(m_pNObj, "/JS", value); } }
    }

    // The file is /F (and /Win /F, beside the Windows launch parameters /Win /D and /Win /P).
    class CActionLaunch : CAction, IActionLaunch
    {
        internal unsafe CActionLaunch(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe string DefaultDir { get { return Engine.Get<string>(m_pNObj, "/Win/D"); } set { Engine.Set(m_pNObj, "/Win/D", value); } }

        public unsafe string FilePath { get { return Engine.Get<string>(m_pNObj, "/F"); } set { Engine.Set(m_pNObj, "/F", value); Engine.Set(m_pNObj, "/Win/F", value); } }

        public unsafe bool NewWindow { get { return Engine.Get<bool>(m_pNObj, "/NewWindow"); } set { Engine.Set(m_pNObj, "/NewWindow", value); } }

        public unsafe string Params { get { return Engine.Get<string>(m_pNObj, "/Win/P"); } set { Engine.Set(m_pNObj, "/Win/P", value); } }
    }

    class CActionMovie : CAction, IActionMovie
    {
        private static readonly string[] s_Operations = { "Play", "Stop", "Pause", "Resume" };

        internal unsafe CActionMovie(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe PDF_MOVIE_OPERATION Operation { get { return (PDF_MOVIE_OPERATION)Array.IndexOf(s_Operations, Engine.Get<string>(m_pNObj, "/Operation") ?? "Play"); } set { Engine.SetName(m_pNObj, "/Operation", s_Operations[(int)value]); } }

        public unsafe string Title { get { return Engine.Get<string>(m_pNObj, "/T"); } set { Engine.Set(m_pNObj, "/T", value); } }
    }

    class CActionNamed : CAction, IActionNamed
    {
        internal unsafe CActionNamed(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe string Name { get { return Engine.Get<string>(m_pNObj, "/N"); } set { Engine.SetName(m_pNObj, "/N", value); } }
    }

    class CActionRendition : CAction, IActionRendition
    {
        internal unsafe CActionRendition(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe int Operation { get { return Engine.Get<int>(m_pNObj, "/OP"); } set { Engine.Set(m_pNObj, "/OP", value); } }

        public unsafe string Script { get { return Engine.Get<string>(m_pNObj, "/JS"); } set { Engine.Set(m_pNObj, "/JS", value); } }
    }

    class CActionResetForm : CAction, IActionResetForm
    {
        internal unsafe CActionResetForm(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe bool Exclude { get { return Engine.GetFlag(m_pNObj, "/Flags", 1); } set { Engine.SetFlag(m_pNObj, "/Flags", 1, value); } }

        public unsafe IFieldsList GetList() { return new CFieldsList(Engine.ListAt<SX_PDF_LIB.IFieldsList>(m_pNObj, "/Fields")); }
    }

    // The lists are the parts of the /State array after its names /ON, /OFF and /Toggle.
    class CActionSetLayerGroupState : CAction, IActionSetLayerGroupState
    {
        internal unsafe CActionSetLayerGroupState(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe ILayerGroupsList GetOffList() { return new CLayerGroupsList(Engine.ListAt<SX_PDF_LIB.ILayerGroupsList>(m_pNObj, "/State", "OFF")); }

        public unsafe ILayerGroupsList GetOnList() { return new CLayerGroupsList(Engine.ListAt<SX_PDF_LIB.ILayerGroupsList>(m_pNObj, "/State", "ON")); }

        public unsafe ILayerGroupsList GetToggleList() { return new CLayerGroupsList(Engine.ListAt<SX_PDF_LIB.ILayerGroupsList>(m_pNObj, "/State", "Toggle")); }
    }

    class CActionSound : CAction, IActionSound
    {
        internal unsafe CActionSound(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe void GetData(Stream pWavStream) { Engine.GetData(m_pNObj, "/Sound", CIStreamWrapper.Create(pWavStream)); }

        public unsafe bool Mix { get { return Engine.Get<bool>(m_pNObj, "/Mix"); } set { Engine.Set(m_pNObj, "/Mix", value); } }

        public unsafe bool Repeat { get { return Engine.Get<bool>(m_pNObj, "/Repeat"); } set { Engine.Set(m_pNObj, "/Repeat", value); } }

        public unsafe void SetData(Stream pWavStream) { Engine.SetData(m_pNObj, "/Sound", CIStreamWrapper.Create(pWavStream)); }

        public unsafe bool Synchronous { get { return Engine.Get<bool>(m_pNObj, "/Synchronous"); } set { Engine.Set(m_pNObj, "/Synchronous", value); } }

        // /Volume is 1 when missing.
        public unsafe double Volume { get { return Engine.Get<string>(m_pNObj, "/Volume") == null ? 1 : Engine.Get<double>(m_pNObj, "/Volume"); } set { Engine.Set(m_pNObj, "/Volume", value); } }
    }

    // /Flags bits: 2 fields without a value too (PDF_FDF_EXPORT_ALL), 4 HTML form, 8 GET, 32 XFDF, 256 PDF.
    class CActionSubmitForm : CAction, IActionSubmitForm
    {
        internal unsafe CActionSubmitForm(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe void Export(System.IO.Stream pStream) { Engine.SubmitData(m_pNObj, CIStreamWrapper.Create(pStream)); }

        public unsafe PDF_FDF_OPTIONS Flags { get { return Engine.GetFlag(m_pNObj, "/Flags", 2) ? PDF_FDF_OPTIONS.PDF_FDF_EXPORT_ALL : 0; } set { Engine.SetFlag(m_pNObj, "/Flags", 2, (value & PDF_FDF_OPTIONS.PDF_FDF_EXPORT_ALL) != 0); } }

        public unsafe IFieldsList GetList() { return new CFieldsList(Engine.ListAt<SX_PDF_LIB.IFieldsList>(m_pNObj, "/Fields")); }

        public unsafe PDF_SUBMIT_FORMAT SubmitFormat
        {
            get { return Engine.GetFlag(m_pNObj, "/Flags", 256) ? PDF_SUBMIT_FORMAT.PDF_SUBMIT_FORMAT_PDF : Engine.GetFlag(m_pNObj, "/Flags", 32) ? PDF_SUBMIT_FORMAT.PDF_SUBMIT_FORMAT_XFDF : Engine.GetFlag(m_pNObj, "/Flags", 4) ? PDF_SUBMIT_FORMAT.PDF_SUBMIT_FORMAT_HTMLFORM : PDF_SUBMIT_FORMAT.PDF_SUBMIT_FORMAT_FDF; }
            set
            {
                Engine.SetFlag(m_pNObj, "/Flags", 256, value == PDF_SUBMIT_FORMAT.PDF_SUBMIT_FORMAT_PDF);
                Engine.SetFlag(m_pNObj, "/Flags", 32, value == PDF_SUBMIT_FORMAT.PDF_SUBMIT_FORMAT_XFDF);
                Engine.SetFlag(m_pNObj, "/Flags", 4, value == PDF_SUBMIT_FORMAT.PDF_SUBMIT_FORMAT_HTMLFORM);
            }
        }

        public unsafe PDF_SUBMIT_METHOD SumbitMethod { get { return Engine.GetFlag(m_pNObj, "/Flags", 8) ? PDF_SUBMIT_METHOD.PDF_SUBMIT_METHOD_GET : PDF_SUBMIT_METHOD.PDF_SUBMIT_METHOD_POST; } set { Engine.SetFlag(m_pNObj, "/Flags", 8, value == PDF_SUBMIT_METHOD.PDF_SUBMIT_METHOD_GET); } }

        public unsafe string URL { get { return Engine.Get<string>(m_pNObj, "/F"); } set { Engine.SetBytes(m_pNObj, "/F", value); } }
    }

    // The /Trans dictionary: style /S, duration /D, dimension /Dm (H, V), motion /M (I, O), angle /Di, scale /SS.
    class CActionTrans : CAction, IActionTrans
    {
        private static readonly string[] s_Styles = { "R", "Split", "Blinds", "Box", "Wipe", "Dissolve", "Glitter", "Fly", "Push", "Cover", "Uncover", "Fade" };

        internal unsafe CActionTrans(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe int TransitionDimension { get { return Engine.Get<string>(m_pNObj, "/Trans/Dm") == "V" ? 1 : 0; } set { Engine.SetName(m_pNObj, "/Trans/Dm", value == 1 ? "V" : "H"); } }

        public unsafe int TransitionDirection { get { return Engine.Get<string>(m_pNObj, "/Trans/M") == "O" ? 1 : 0; } set { Engine.SetName(m_pNObj, "/Trans/M", value == 1 ? "O" : "I"); } }

        public unsafe double TransitionDirectionAngle { get { return Engine.Get<double>(m_pNObj, "/Trans/Di"); } set { Engine.Set(m_pNObj, "/Trans/Di", value); } }

        public unsafe double TransitionDuration { get { return Engine.Get<double>(m_pNObj, "/Trans/D"); } set { Engine.Set(m_pNObj, "/Trans/D", value); } }

        public unsafe double TransitionScale { get { return Engine.Get<double>(m_pNObj, "/Trans/SS"); } set { Engine.Set(m_pNObj, "/Trans/SS", value); } }

        public unsafe int TransitionStyle { get { return Array.IndexOf(s_Styles, Engine.Get<string>(m_pNObj, "/Trans/S") ?? "R"); } set { Engine.SetName(m_pNObj, "/Trans/S", s_Styles[value]); } }
    }

    class CActionURI : CAction, IActionURI
    {
        internal unsafe CActionURI(SX_PDF_LIB.IAction* pNObj)
            : base(pNObj)
        {
        }

        public unsafe bool IsMap { get { return Engine.Get<bool>(m_pNObj, "/IsMap"); } set { Engine.Set(m_pNObj, "/IsMap", value); } }

        public unsafe string URI { get { return Engine.Get<string>(m_pNObj, "/URI"); } set { Engine.SetBytes(m_pNObj, "/URI", value); } }
    }
}
