/*
 * Lists XML object kinds, from whole documents and elements down to attributes, text, comments and
 * processing instructions.
 */
using System;

using C1.LiveLinq.Metadata;
using C1.LiveLinq.Collections;
using C1.LiveLinq.Listeners;
using C1.LiveLinq.LiveViews.Ordering;
using System.Diagnostics.CodeAnalysis;

namespace C1.LiveLinq.LiveViews.Xml
{
    internal enum XObjectType
    {
        Document,
        Declaration,
        Node,
        Element,
        Attribute,
        Text,
        Comment,
        CData,
        ProcessingInstruction,
        DocumentType
    }

}
