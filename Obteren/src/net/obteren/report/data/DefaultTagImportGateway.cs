/*
 * Handles import tags. readImport asks DataHelper for the access provider that matches the source
 * and type, then reads through that provider. importTemplate gives the opened template stream to a
 * new DocumentImporter, which processes it at the given iterator position and returns the iterator
 * that traversal continues from.
 */
using System;

using net.obteren.document;
using net.obteren.env;
using net.obteren.format.htm;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.AccessProviders;
using net.obteren.xmlreport;
using net.obteren.xmlreport.errorhandling;
using net.obteren.xmlreport.xsnv;
using net.obteren.xmlreport.xsnv.processor;

using Exception=System.Exception;
using OutOfMemoryError=java.lang.OutOfMemoryError;


namespace net.obteren.report.data
{
    internal class DefaultTagImportGateway : TagImportGateway
    {
        internal DefaultTagImportGateway()
        {
        }

        public virtual LoadStream readImport(System.String src, System.String type)
        {
            BaseAccessProvider provider = DataHelper.getAccessProvider(src, type);
            return provider.readImport(src, type);
        }

        public virtual DocIterator importTemplate(Context caller, TemplateImportUtils utils, DocIterator iter, System.String src, java.io.InputStream inp, ImportTag.StripMode stripMode, 
            System.String type, System.String name, bool stripBefore, bool stripAfter, bool resetDocState, bool popAttr, System.String docId)
        {
            // The Context passed in must really be a DataProcessor. Any other Context makes this
            // cast throw InvalidCastException.
            DocumentImporter importer = new DocumentImporter((DataProcessor)caller);
            // Every call through this gateway passes true as the last argument. Only the other
            // options vary with the import tag.
            return importer.process(iter, inp, name, stripMode, type, src, stripBefore, stripAfter, resetDocState, popAttr, utils, docId, true);
        }
    }
}
