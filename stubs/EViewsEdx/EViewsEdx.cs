// Stand-in for the EDX type library that EViews hands to its database extensions: only the
// interfaces, enums and error codes that the extension and the example use. EViews itself is not
// rebuilt here.
using System;
using System.Collections.Generic;

namespace EViewsEdx
{
    public enum OpenCreateMode
    {
        Open
    }

    public enum ReadWriteMode
    {
        ReadOnly
    }

    public enum WriteType
    {
    }

    public enum DbFormat
    {
        Default,
        Igi
    }

    /// <summary>
    /// Int constants, not an enum: the codes are both cast to int and handed to ErrorWrapper,
    /// which takes only an int.
    /// </summary>
    public static class EViewsDbError
    {
        public const int LdWebErr = unchecked((int)0x80040401);
        public const int MetadataSync = unchecked((int)0x80040402);
        public const int ObsUpToDate = unchecked((int)0x80040403);
        public const int UnknownObj = unchecked((int)0x80040404);
        public const int AmbiguousAltId = unchecked((int)0x80040405);
        public const int UnSubscribeToSeries = unchecked((int)0x80040406);
        public const int Internal = unchecked((int)0x80040407);
    }

    public interface IDatabaseManager
    {
        void AdjustSearchNamePattern(ref string objectIdPattern);
        void Close();
        bool ConfigurePreferences(string server, string username, string password, out string prefs);
        bool CopyDb(string srcDatabaseId, string destDatabaseId, string server, string username, string password, bool overwrite);
        bool DeleteDb(string databaseId, string server, string username, string password);
        object GetAttributes(string clientInfo);
        object GetDatabaseIds(string server, string username, string password);
        IDatabase OpenDb(string databaseId, OpenCreateMode oc_mode, ReadWriteMode rw_mode, string server, string username, string password);
        bool ProposeName(ref string objectId, DbFormat destFormat, string destFreqInfo);
        bool RenameDb(string srcDatabaseId, string destDatabaseId, string server, string username, string password);
        void SetPreferences(string prefs);
    }

    public interface IDatabase
    {
        void BeginWrite(string label);
        void Close();
        void CopyObject(string srcObjectId, ref string destObjectId, bool overwrite);
        void DeleteObject(string objectId);
        object DoCommand(string commandId, object args);
        void EndWrite(int reserved);
        object GetAttributes();
        object GetCommandIds();
        void ListObjectAttributes(ref string attributeList, string delim, ref bool scanForCustom);
        void ReadObject(string objectId, string destFreqInfo, out object attr, out object vals, out object ids);
        void ReadObjectAttributes(string objectId, string destFreqInfo, out object attr);
        void ReadObjects(object objectIds, object destFreqInfo, out object attr, out object vals, out object ids);
        void RenameObject(string srcObjectId, string destObjectId);
        void SearchAbort();
        void SearchByAttributes(string searchExpression, string attrNames);
        object SearchByBrowser(object browserArgs, ref string attrNames);
        bool SearchNext(out string objectId, out object attr);
        void SetAttributes(object attr);
        void WriteObject(ref string objectId, object attr, object vals, object ids, WriteType overwriteMode);
        void WriteObjects(out object errors, ref object objectIds, object attr, object vals, object ids, WriteType overwriteMode);
    }
}

namespace DbExt
{
    public enum MessageId
    {
        ExitBrowser,
        AddSelectedRequest,
        CopyRequest,
        DragRequest,
        Activate
    }

    /// <summary>
    /// The browser object EViews gets from SearchByBrowser. Messages sent to the host are kept in
    /// order in SentMessages, where the host's side reads them.
    /// </summary>
    public class DbBrowser
    {
        public Func<MessageId, object, string> Callback { get; set; }

        public List<MessageId> SentMessages { get; } = new List<MessageId>();

        public void SendActivateMessage()
        {
            SentMessages.Add(MessageId.Activate);
        }

        public void SendAddSelectedMessage()
        {
            SentMessages.Add(MessageId.AddSelectedRequest);
        }
    }
}
