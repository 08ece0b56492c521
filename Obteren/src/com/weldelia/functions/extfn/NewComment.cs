/*
 * Creates a comment node with no parent from the string of the argument, or from an empty string
 * when the argument is absent. The text goes through the XSLT comment-content check before it is
 * stored.
 */
using System;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
namespace com.weldelia.functions.extfn
{
    /**
     * Implementation of the saxon:new-comment extension
     *
     */

    public class NewComment : SystemFunction
    {

        public virtual NodeInfo call(XPathContext context, Sequence[] arguments)
        {

            Orphan comment = new Orphan(context.getConfiguration());
            comment.setNodeKind(net.sf.saxon.type.Type.COMMENT);

            Item commentOrNull = arguments[0].head();
            String commentString = commentOrNull != null ? commentOrNull.getStringValue() : "";

            // The content is passed through Comment.checkContentXSLT before it becomes the node's
            // value.
            commentString = Comment.checkContentXSLT(commentString);
            comment.setStringValue(commentString);

            return comment;
        }
    }
    }
