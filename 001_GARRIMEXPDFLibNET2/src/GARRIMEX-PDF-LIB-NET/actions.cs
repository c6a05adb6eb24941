/*
 * Wraps the engine's link destinations, action chains and single PDF actions as managed classes
 * that implement the library's interfaces. Each wrapper holds a raw engine pointer and forwards
 * every property to Engine calls that read or write entries of the action dictionary by slash
 * paths such as "/A/S" or "/Trans/Dm". CActions.GetItem picks the concrete CAction subclass at run
 * time from the action's /S name, so a class named "CAction" plus that name is used automatically
 * and plain CAction covers the rest. Enum-like properties convert by position in a fixed name or
 * number table, so each table's order has to follow its enum's order.
 */
using System;
using System.IO;
using Engine = SX_PDF_LIB.Engine;

namespace SX_PDF_LIB_NET;

class CLinkDest : ILinkDest
{
    internal unsafe SX_PDF_LIB.ILinkDest* m_pNObj;

    internal unsafe CLinkDest(SX_PDF_LIB.ILinkDest* pNObj) => m_pNObj = pNObj;

    /// <summary>
    /// The getter gives null unless ExtLink is true. The setter writes /F on whatever object
    /// Engine.GoTo returns for this link.
    /// </summary>
    public unsafe string ExtDest { get => ExtLink ? Engine.FilePath(m_pNObj, "/A/F") : null; set => Engine.Set(Engine.GoTo(m_pNObj), "/F", value); }
    /// <summary>
    /// True only when /A/S is exactly "GoToR". A missing /A or /S gives false.
    /// </summary>
    public unsafe bool ExtLink { get => Engine.Get<string>(m_pNObj, "/A/S") == "GoToR"; set => Engine.SetExtLink(m_pNObj, value); }
    public unsafe IActions GetActions(PDF_EVENT_TYPE eType) => new CActions(Engine.Actions(m_pNObj, eType));
    /// <summary>
    /// Reading uses the key chosen by Engine.DestKey, but writing goes through the object returned
    /// by Engine.GoTo, so the two directions need not touch the same entry.
    /// </summary>
    public unsafe PDF_LinkDestPage LocDest { get => Engine.GetDest(m_pNObj, Engine.DestKey(m_pNObj)); set => Engine.SetDest(Engine.GoTo(m_pNObj), value); }
}

class CActions : IActions
{
    private unsafe SX_PDF_LIB.IActions* m_pNObj;

    internal unsafe CActions(SX_PDF_LIB.IActions* pNObj) => m_pNObj = pNObj;

    /// <summary>
    /// Inserting at the current count appends. For example, with 3 actions the new one goes in at
    /// index 3.
    /// </summary>
    public unsafe ulong Add(PDF_ACTION_TYPE eType) => Engine.ChainInsert(m_pNObj, Engine.ChainCount(m_pNObj), eType);
    public unsafe ulong Count => Engine.ChainCount(m_pNObj);

    /// <summary>
    /// Each call builds a new wrapper, so two calls for the same index give distinct objects that
    /// share one engine pointer.
    /// </summary>
    public unsafe IAction GetItem(ulong iIndex)
    {
        SX_PDF_LIB.IAction* p = Engine.ChainItem<SX_PDF_LIB.IAction>(m_pNObj, iIndex);
        // An action type of 0 skips the lookup. Otherwise /S "URI" resolves to CActionURI and
        // "GoToR" to CActionGoToR, while a name with no matching class makes Type.GetType return
        // null.
        Type pType = Engine.ActionType(p) == 0 ? null : Type.GetType("SX_PDF_LIB_NET.CAction" + Engine.Get<string>(p, "/S"));
        // Activator needs the parameterless constructor. m_pNObj is only set after construction,
        // so subclass constructors must not use it.
        CAction pAction = (CAction)Activator.CreateInstance(pType ?? typeof(CAction));
        pAction.m_pNObj = p;
        return pAction;
    }

    /// <summary>
    /// The cast throws InvalidCastException for any IAction that is not one of these wrappers.
    /// </summary>
    public unsafe ulong IndexOf(IAction pAction) => Engine.ChainIndexOf(m_pNObj, ((CAction)pAction).m_pNObj);
    public unsafe void Remove(ulong iIndex) => Engine.ChainRemove(m_pNObj, iIndex);
}

class CAction : IAction
{
    internal unsafe SX_PDF_LIB.IAction* m_pNObj;

    public unsafe bool Execute() => Engine.Execute(m_pNObj);
    public unsafe PDF_ACTION_TYPE Type => Engine.ActionType(m_pNObj);
    public unsafe PDF_LinkDestPage Destination { set { Engine.SetDest(m_pNObj, value); } get { return Engine.GetDest(m_pNObj, "/D"); } }
    public unsafe string Script { get => Engine.Get<string>(m_pNObj, "/JS"); set => Engine.Set(m_pNObj, "/JS", value); }
    public unsafe IFieldsList GetList() => new CFieldsList(Engine.ListAt<SX_PDF_LIB.IFieldsList>(m_pNObj, "/Fields"));
    public unsafe void GetData(Stream pData) => Engine.GetData(m_pNObj, DataKey, CIStreamWrapper.Create(pData));
    public unsafe void SetData(Stream pData) => Engine.SetData(m_pNObj, DataKey, CIStreamWrapper.Create(pData));
    /// <summary>
    /// GetData and SetData stream through this path. CActionSound overrides it with "/Sound".
    /// </summary>
    internal virtual string DataKey { get { return "/F/EF/F"; } }
}

class CActionGoTo : CAction, IActionGoto
{
}

class CActionGoToE : CAction, IActionGotoE
{
    public unsafe string FileName
    {
        get { return Engine.Get<string>(m_pNObj, "/T/N"); }
        set
        {
            // /R is set to C, which marks the target as a child in the PDF target dictionary,
            // before the name bytes go to /T/N.
            Engine.SetName(m_pNObj, "/T/R", "C");
            Engine.SetBytes(m_pNObj, "/T/N", value);
        }
    }
}

class CActionGoToR : CAction, IActionGotoR
{
    public unsafe string Path { get => Engine.FilePath(m_pNObj, "/F"); set => Engine.Set(m_pNObj, "/F", value); }
}

class CActionHide : CAction, IActionHide
{
    unsafe IAnnotationsList IActionHide.GetList() { return new CAnnotationsList(Engine.ListAt<SX_PDF_LIB.IAnnotationsList>(m_pNObj, "/T")); }
    /// <summary>
    /// An absent /H (Get&lt;string&gt; gives null) reads as true; otherwise the stored boolean is
    /// returned.
    /// </summary>
    public unsafe bool Hide { get => Engine.Get<string>(m_pNObj, "/H") == null || Engine.Get<bool>(m_pNObj, "/H"); set => Engine.Set(m_pNObj, "/H", value); }
}

class CActionImportData : CAction, IActionImportData
{
    /// <summary>
    /// The same path goes to both /F/F and /F/UF, while the getter reads the whole /F file
    /// specification.
    /// </summary>
    public unsafe string FilePath { get => Engine.FilePath(m_pNObj, "/F"); set { Engine.Set(m_pNObj, "/F/F", value); Engine.Set(m_pNObj, "/F/UF", value); } }
}

class CActionJavaScript : CAction, IActionJS
{
}

class CActionLaunch : CAction, IActionLaunch
{
    public unsafe string DefaultDir { get => Engine.Get<string>(m_pNObj, "/Win/D"); set => Engine.Set(m_pNObj, "/Win/D", value); }
    public unsafe bool NewWindow { get => Engine.Get<bool>(m_pNObj, "/NewWindow"); set => Engine.Set(m_pNObj, "/NewWindow", value); }
    public unsafe string Params { get => Engine.Get<string>(m_pNObj, "/Win/P"); set => Engine.Set(m_pNObj, "/Win/P", value); }

    /// <summary>
    /// The Windows-specific /Win/F wins when present, and the getter falls back to the /F file
    /// specification. The setter only writes /Win/F.
    /// </summary>
    public unsafe string FilePath { get => Engine.Get<string>(m_pNObj, "/Win/F") ?? Engine.FilePath(m_pNObj, "/F"); set => Engine.Set(m_pNObj, "/Win/F", value); }
}

class CActionMovie : CAction, IActionMovie
{
    private static readonly string[] s_Operations = "Play Stop Pause Resume".Split(' ');

    /// <summary>
    /// A missing /Operation reads as "Play", which is 0, and an unrecognised name reads as -1. The
    /// setter indexes the table, so values outside 0 to 3 throw IndexOutOfRangeException.
    /// </summary>
    public unsafe PDF_MOVIE_OPERATION Operation { get => (PDF_MOVIE_OPERATION)Array.IndexOf(s_Operations, Engine.Get<string>(m_pNObj, "/Operation") ?? "Play"); set => Engine.SetName(m_pNObj, "/Operation", s_Operations[(int)value]); }
    public unsafe string Title { get => Engine.Get<string>(m_pNObj, "/T"); set => Engine.Set(m_pNObj, "/T", value); }
}

class CActionNamed : CAction, IActionNamed
{
    public unsafe string Name { get => Engine.Get<string>(m_pNObj, "/N"); set => Engine.SetName(m_pNObj, "/N", value); }
}

class CActionRendition : CAction, IActionRendition
{
    public unsafe int Operation { get => Engine.Get<int>(m_pNObj, "/OP"); set => Engine.Set(m_pNObj, "/OP", value); }
}

class CActionResetForm : CAction, IActionResetForm
{
    public unsafe bool Exclude { get => Engine.GetFlag(m_pNObj, "/Flags", 1); set => Engine.SetFlag(m_pNObj, "/Flags", 1, value); }
}

class CActionSetOCGState : CAction, IActionSetLayerGroupState
{
    public unsafe ILayerGroupsList GetOffList() => Part("OFF");
    public unsafe ILayerGroupsList GetOnList() => Part("ON");
    public unsafe ILayerGroupsList GetToggleList() => Part("Toggle");
    /// <summary>
    /// All three lists come from /State and are selected by the state name "OFF", "ON" or "Toggle".
    /// </summary>
    private unsafe ILayerGroupsList Part(string sPart) => new CLayerGroupsList(Engine.ListAt<SX_PDF_LIB.ILayerGroupsList>(m_pNObj, "/State", sPart));
}

class CActionSound : CAction, IActionSound
{
    internal override string DataKey { get { return "/Sound"; } }
    public unsafe bool Mix { get => Engine.Get<bool>(m_pNObj, "/Mix"); set => Engine.Set(m_pNObj, "/Mix", value); }
    public unsafe bool Repeat { get => Engine.Get<bool>(m_pNObj, "/Repeat"); set => Engine.Set(m_pNObj, "/Repeat", value); }
    public unsafe bool Synchronous { get => Engine.Get<bool>(m_pNObj, "/Synchronous"); set => Engine.Set(m_pNObj, "/Synchronous", value); }
    /// <summary>
    /// A missing /Volume reads as 1 rather than 0.
    /// </summary>
    public unsafe double Volume { get => Engine.Get<string>(m_pNObj, "/Volume") == null ? 1 : Engine.Get<double>(m_pNObj, "/Volume"); set => Engine.Set(m_pNObj, "/Volume", value); }
}

class CActionSubmitForm : CAction, IActionSubmitForm
{
    /// <summary>
    /// SubmitFormat indexes this table. The mask 292 is exactly 4 + 32 + 256, the three values
    /// listed here.
    /// </summary>
    private static readonly int[] s_Formats = { 4, 0, 32, 256 };

    public unsafe void Export(Stream pStream) => Engine.SubmitData(m_pNObj, CIStreamWrapper.Create(pStream));
    /// <summary>
    /// Only flag 2 maps to PDF_FDF_EXPORT_ALL. The setter sets flag 2 for any non-zero value and
    /// clears it for 0.
    /// </summary>
    public unsafe PDF_FDF_OPTIONS Flags { get => Engine.GetFlag(m_pNObj, "/Flags", 2) ? PDF_FDF_OPTIONS.PDF_FDF_EXPORT_ALL : 0; set => Engine.SetFlag(m_pNObj, "/Flags", 2, value != 0); }
    /// <summary>
    /// The getter masks /Flags with 292 and looks the result up. For example, /Flags 40 gives 32,
    /// which is index 2, while /Flags 260 gives 260, which is not in the table, so -1. The setter
    /// keeps the other bits: /Flags 44 set to index 3 becomes (44 &amp; ~292) | 256 = 264.
    /// </summary>
    public unsafe PDF_SUBMIT_FORMAT SubmitFormat { get => (PDF_SUBMIT_FORMAT)Array.IndexOf(s_Formats, Engine.Get<int>(m_pNObj, "/Flags") & 292); set => Engine.Set(m_pNObj, "/Flags", Engine.Get<int>(m_pNObj, "/Flags") & ~292 | s_Formats[(int)value]); }
    /// <summary>
    /// Flag 8 set means GET; clear means POST.
    /// </summary>
    public unsafe PDF_SUBMIT_METHOD SumbitMethod { get => Engine.GetFlag(m_pNObj, "/Flags", 8) ? PDF_SUBMIT_METHOD.PDF_SUBMIT_METHOD_GET : PDF_SUBMIT_METHOD.PDF_SUBMIT_METHOD_POST; set => Engine.SetFlag(m_pNObj, "/Flags", 8, value == PDF_SUBMIT_METHOD.PDF_SUBMIT_METHOD_GET); }
    public unsafe string URL { get => Engine.Get<string>(m_pNObj, "/F"); set => Engine.SetBytes(m_pNObj, "/F", value); }
}

class CActionTrans : CAction, IActionTrans
{
    private static readonly string[] s_Styles = "R Split Blinds Box Wipe Dissolve Glitter Fly Push Cover Uncover Fade".Split(' ');

    /// <summary>
    /// A missing entry reads as "H", which is 0, and an unknown name reads as -1. Substring throws
    /// ArgumentOutOfRangeException for values other than 0 and 1, and /Trans/M below behaves the
    /// same way.
    /// </summary>
    public unsafe int TransitionDimension { get => "HV".IndexOf(Engine.Get<string>(m_pNObj, "/Trans/Dm") ?? "H"); set => Engine.SetName(m_pNObj, "/Trans/Dm", "HV".Substring(value, 1)); }
    public unsafe int TransitionDirection { get => "IO".IndexOf(Engine.Get<string>(m_pNObj, "/Trans/M") ?? "I"); set => Engine.SetName(m_pNObj, "/Trans/M", "IO".Substring(value, 1)); }
    public unsafe double TransitionDirectionAngle { get => Engine.Get<double>(m_pNObj, "/Trans/Di"); set => Engine.Set(m_pNObj, "/Trans/Di", value); }
    public unsafe double TransitionDuration { get => Engine.Get<double>(m_pNObj, "/Trans/D"); set => Engine.Set(m_pNObj, "/Trans/D", value); }
    public unsafe double TransitionScale { get => Engine.Get<double>(m_pNObj, "/Trans/SS"); set => Engine.Set(m_pNObj, "/Trans/SS", value); }
    /// <summary>
    /// A missing /Trans/S reads as "R", which is 0. The setter throws for values outside 0 to 11.
    /// </summary>
    public unsafe int TransitionStyle { get => Array.IndexOf(s_Styles, Engine.Get<string>(m_pNObj, "/Trans/S") ?? "R"); set => Engine.SetName(m_pNObj, "/Trans/S", s_Styles[value]); }
}

class CActionURI : CAction, IActionURI
{
    public unsafe bool IsMap { get => Engine.Get<bool>(m_pNObj, "/IsMap"); set => Engine.Set(m_pNObj, "/IsMap", value); }
    public unsafe string URI { get => Engine.Get<string>(m_pNObj, "/URI"); set => Engine.SetBytes(m_pNObj, "/URI", value); }
}
