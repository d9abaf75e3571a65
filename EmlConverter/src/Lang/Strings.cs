// The export dialog's hidden string table. Each member returns its own name as a placeholder;
// only the values that an API, a format, a protocol or another part of this code fixes are spelt out.
namespace Lang
{
	/// <summary>
	/// Members that delegate to a.b return whatever those members return. The rest return literals.
	/// </summary>
	public static class Strings
	{
		public static string CancelledMessage() { return "CancelledMessage"; }
		/// <summary>
		/// Equals the text bool.ToString gives for true, so a checked state rendered as text can be
		/// compared with it.
		/// </summary>
		public static string CheckedValue() { return "True"; }
		public static string ClassAliasA1() { return "ClassAliasA1"; }
		public static string ClassAliasA2() { return "ClassAliasA2"; }
		public static string ClassAliasB1() { return "ClassAliasB1"; }
		public static string ClassAliasB2() { return "ClassAliasB2"; }
		public static string ClassAliasC2() { return "ClassAliasC2"; }
		public static string ClassAliasD2() { return "ClassAliasD2"; }
		public static string ClassAliasE1() { return "ClassAliasE1"; }
		public static string ClassAliasE2() { return "ClassAliasE2"; }
		public static string CloseCaption() { return "CloseCaption"; }
		public static string CompletedMessage() { return "CompletedMessage"; }
		public static string ContactsName() { return "ContactsName"; }
		public static string DateStripA() { return "DateStripA"; }
		public static string DateStripB() { return "DateStripB"; }
		public static string DefaultFolderClass() { return "DefaultFolderClass"; }
		public static string DefaultStoreName() { return "DefaultStoreName"; }
		public static string DeletedItemsName() { return "DeletedItemsName"; }
		public static string DialogTitle() { return "DialogTitle"; }
		public static string DraftsName() { return "DraftsName"; }
		public static string Ellipsis() { return "Ellipsis"; }
		/// <summary>
		/// The extensions include the leading dot, so they can be appended directly or compared
		/// with Path.GetExtension output.
		/// </summary>
		public static string EmlExtension() { return ".eml"; }
		public static string EmlxExtension() { return ".emlx"; }
		public static string Empty() { return ""; }
		public static string ExchangeTargetText() { return "ExchangeTargetText"; }
		public static string ExtensionDot() { return "."; }
		public static string FailedMessage() { return "FailedMessage"; }
		public static string FolderClassA() { return "FolderClassA"; }
		public static string FolderClassB() { return "FolderClassB"; }
		public static string FolderClassC() { return "FolderClassC"; }
		public static string FolderClassD() { return "FolderClassD"; }
		public static string FolderClassE() { return "FolderClassE"; }
		/// <summary>
		/// Format string for eight lowercase hex digits with zero padding. For example, 255 formats
		/// as 000000ff.
		/// </summary>
		public static string IdFormat() { return "x8"; }
		public static string ImapTargetText() { return "ImapTargetText"; }
		/// <summary>
		/// The inbox name IMAP reserves. Servers match it without regard to case.
		/// </summary>
		public static string InboxName() { return "INBOX"; }
		public static string JournalName() { return "JournalName"; }
		/// <summary>
		/// Charset label for MIME headers.
		/// </summary>
		public static string MimeCharset() { return "UTF-8"; }
		public static string ModeEmlx() { return a.b.깵(); }
		/// <summary>
		/// Returns the same member ExchangeLoginDialog uses for its hosted mode, so the two values
		/// are always equal.
		/// </summary>
		public static string ModeExchange() { return a.b.꺶(); }
		public static string ModeExchangeLabel() { return "ModeExchangeLabel"; }
		public static string ModeHtml() { return a.b.깟(); }
		public static string ModeHtmlLabel() { return "ModeHtmlLabel"; }
		public static string ModeImap() { return a.b.깴(); }
		public static string ModeImapLabel() { return "ModeImapLabel"; }
		public static string ModeMbox() { return a.b.깅(); }
		public static string ModeMboxLabel() { return "ModeMboxLabel"; }
		public static string ModeMhtml() { return a.b.꺊(); }
		public static string ModeMhtmlLabel() { return "ModeMhtmlLabel"; }
		public static string ModeMsg() { return a.b.꺋(); }
		public static string ModeMsgLabel() { return "ModeMsgLabel"; }
		public static string ModePst() { return a.b.깧(); }
		public static string ModePstLabel() { return "ModePstLabel"; }
		public static string NameStripA() { return "NameStripA"; }
		public static string NameStripB() { return "NameStripB"; }
		public static string NameStripC() { return "NameStripC"; }
		public static string NameStripD() { return "NameStripD"; }
		public static string NotesName() { return "NotesName"; }
		public static string NumberPrefix() { return "NumberPrefix"; }
		public static string NumberSuffix() { return "NumberSuffix"; }
		public static string OtherFolderName() { return "OtherFolderName"; }
		public static string OutboxAltName() { return "OutboxAltName"; }
		public static string OutboxName() { return "OutboxName"; }
		public static string PathStripA() { return "PathStripA"; }
		public static string PathStripB() { return "PathStripB"; }
		public static string PathStripC() { return "PathStripC"; }
		public static string PathStripD() { return "PathStripD"; }
		public static string ProgressSuffix() { return "ProgressSuffix"; }
		public static string PstExtension() { return ".pst"; }
		public static string SentItemsName() { return "SentItemsName"; }
		/// <summary>
		/// Backslash and forward slash, so both Windows and Unix path separators can be handled.
		/// </summary>
		public static string SeparatorA() { return "\\"; }
		public static string SeparatorB() { return "/"; }
		public static string StartingMessage() { return "StartingMessage"; }
		public static string StopCaption() { return "StopCaption"; }
		public static string TasksName() { return "TasksName"; }
		public static string TempFilePrefix() { return "TempFilePrefix"; }
		/// <summary>
		/// Lowercased on every call, so it equals only text that is also lowercase.
		/// </summary>
		public static string TrialEdition() { return a.b.깿().ToLower(); }
		public static string UploadingMessage() { return "UploadingMessage"; }
	}
}
