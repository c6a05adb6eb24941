/*
 * List or combo choice control. Each item carries a title and an export value and is addressed by
 * a ulong index. Selection state is kept per item, next to flags for editing, multi-select, spell
 * check, commit and sorting.
 */
using System.Runtime.InteropServices;
namespace SX_PDF_LIB_NET;

public interface IChoiceInfo
{
    ulong SelectedItem { get; set; }
    ulong ItemsCount { get; }
    bool Editable { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool MultiSelect { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool SpellCheck { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool CommitOnSelChange { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    bool Sort { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

    /// <summary>
    /// Add takes the display title and the export value as separate strings and returns a ulong.
    /// GetItemTitle and GetItemExportValue read these values back by index.
    /// </summary>
    ulong Add(string sTitle, string sExportValue);
    void Remove(ulong iIndex);
    /// <summary>
    /// Both arguments are item indices: iMoveItem is the item being moved and iBeforeItem is the
    /// reference position.
    /// </summary>
    void Move(ulong iMoveItem, ulong iBeforeItem);
    string GetItemTitle(ulong iItem);
    string GetItemExportValue(ulong iItem);
    [return: MarshalAs(UnmanagedType.U1)]
    bool GetItemSelState(ulong iItem);
    /// <summary>
    /// Selection is set per item index, separately from the SelectedItem property. The bool is
    /// passed as one byte.
    /// </summary>
    void SetItemSelState(ulong iItem, [MarshalAs(UnmanagedType.U1)] bool bSelected);
}
