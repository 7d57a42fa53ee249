/*
 * Lists XML DOM node kinds. With no explicit values, members number from 0, so NODE_INVALID is 0,
 * NODE_ELEMENT is 1 and NODE_NOTATION is 12.
 */
namespace BraraDor {
    public enum DOMNodeType {
        NODE_INVALID,
        NODE_ELEMENT,
        NODE_ATTRIBUTE,
        NODE_TEXT,
        NODE_CDATA_SECTION,
        NODE_ENTITY_REFERENCE,
        NODE_ENTITY,
        NODE_PROCESSING_INSTRUCTION,
        NODE_COMMENT,
        NODE_DOCUMENT,
        NODE_DOCUMENT_TYPE,
        NODE_DOCUMENT_FRAGMENT,
        NODE_NOTATION
    }
}
