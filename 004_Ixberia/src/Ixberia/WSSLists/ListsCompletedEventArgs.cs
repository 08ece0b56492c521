namespace Ixberia.WSSLists
{
    using System;
    using System.ComponentModel;
    using System.Xml;

    /// <summary>
    /// The result of an asynchronous operation of the SharePoint Lists web service (the *CompletedEventHandler
    /// delegates hand it on): Result is the value the operation returned.
    /// </summary>
    public abstract class ListsCompletedEventArgs<T> : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        protected ListsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public T Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (T)results[0];
            }
        }
    }

    public class AddAttachmentCompletedEventArgs : ListsCompletedEventArgs<string>
    {
        internal AddAttachmentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class AddDiscussionBoardItemCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal AddDiscussionBoardItemCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class AddListCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal AddListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class AddListFromFeatureCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal AddListFromFeatureCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class ApplyContentTypeToListCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal ApplyContentTypeToListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class CheckInFileCompletedEventArgs : ListsCompletedEventArgs<bool>
    {
        internal CheckInFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class CheckOutFileCompletedEventArgs : ListsCompletedEventArgs<bool>
    {
        internal CheckOutFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class CreateContentTypeCompletedEventArgs : ListsCompletedEventArgs<string>
    {
        internal CreateContentTypeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class DeleteContentTypeCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal DeleteContentTypeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class DeleteContentTypeXmlDocumentCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal DeleteContentTypeXmlDocumentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class GetAttachmentCollectionCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal GetAttachmentCollectionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class GetListAndViewCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal GetListAndViewCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class GetListCollectionCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal GetListCollectionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class GetListCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal GetListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class GetListContentTypeCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal GetListContentTypeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class GetListContentTypesCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal GetListContentTypesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class GetListItemChangesCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal GetListItemChangesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class GetListItemChangesSinceTokenCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal GetListItemChangesSinceTokenCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class GetListItemsCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal GetListItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class GetVersionCollectionCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal GetVersionCollectionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class UndoCheckOutCompletedEventArgs : ListsCompletedEventArgs<bool>
    {
        internal UndoCheckOutCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class UpdateContentTypeCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal UpdateContentTypeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class UpdateContentTypeXmlDocumentCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal UpdateContentTypeXmlDocumentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class UpdateContentTypesXmlDocumentCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal UpdateContentTypesXmlDocumentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class UpdateListCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal UpdateListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }

    public class UpdateListItemsCompletedEventArgs : ListsCompletedEventArgs<XmlNode>
    {
        internal UpdateListItemsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(results, exception, cancelled, userState) { }
    }
}
