/*
 * Walks the object model along a route of access names and records each entry it passes as nested
 * XML under the removed element of a DataDictionary document. Reset starts the walk at the root
 * and Iterate descends into the matching children. Visit notes the level 2 entry on the path as
 * the container and the level 3 entry as the item, and after the walk Reset takes that item out of
 * the container's children. The route stack and the current XML element are restored as each level
 * returns.
 */
using System.Collections.Generic;
using System.Xml;
using DD.GUI.BaseEntryVisitors;

// visitor that clenas the object model up to the point
// given with "route" parameter
namespace DD.GUI.DdVisitors
{
    public class ResetBaseEntryVisitor : RouteBaseEntryVisitor
    {
        // XML tags used to create data dictionary representation to 
        // show the items was deleted after the navigation down
        const string tagDataDictionary = "DataDictionary";
        const string tagRemoved = "removed";
        const string attributeName = "name";
        /// <summary>
        /// Both arrays are indexed by entry Level. A null in tagsCollection puts the element
        /// straight under the current one with no wrapping collection, and a null in tagsElements
        /// writes no XML for that level. Example: route c1, s1, t1 with the catalog at level 1
        /// yields removed/catalogs/catalog[name=c1]/schemas/schema[name=s1]/tables/table[name=t1].
        /// </summary>
        string[] tagsCollection = { null, "catalogs", "schemas", "tables", null };
        string[] tagsElements = { tagDataDictionary, "catalog", "schema", "table", "column" };        

        XmlDocument ddXml;
        XmlNode currentElement;

        public ResetBaseEntryVisitor() : base()
        {
            CreateEmptryDDXml();
            currentElement = GetRemovedSection();
        }
        /// <summary>
        /// No document is given here, so GetRemovedSection creates the empty one.
        /// </summary>
        public ResetBaseEntryVisitor(string[] route) : base(route)
        {
            currentElement = GetRemovedSection();
        }
        public ResetBaseEntryVisitor(string[] route,XmlDocument ddXml) : base(route)
        {
            this.ddXml = ddXml;
            currentElement = GetRemovedSection();
        }
        
        public XmlDocument DDXml => ddXml;

        private void CreateEmptryDDXml()
        {
            ddXml = new XmlDocument();
            ddXml.LoadXml("<DataDictionary><catalogs/><relations/><Positions/><removed/></DataDictionary>");
        }

        // checks and prepares the removed section before start traversing        
        private XmlNode GetRemovedSection()
        {
            if (ddXml == null)
            {
                CreateEmptryDDXml();
            }

            XmlNode removed = null;

            // Only a document whose root element is DataDictionary gets a removed section. Otherwise
            // this returns null, and the XML writing in Iterate then has no parent element to
            // append to.
            if (ddXml.DocumentElement != null && ddXml.DocumentElement.Name.Equals(tagDataDictionary))
            {
                // An existing removed element is reused; if there are several, the last one in
                // document order is taken.
                bool wasRemoved = false;
                foreach (XmlNode xmlNode in ddXml.DocumentElement.ChildNodes)
                {
                    if (xmlNode.Name.Equals(tagRemoved))
                    {
                        wasRemoved = true;
                        removed = xmlNode;
                    }
                }

                if (!wasRemoved)
                {
                    removed = ddXml.DocumentElement.AppendChild(ddXml.CreateElement(tagRemoved));
                }
            }

            return removed;
        }

        private BaseEntry toDelete = null;
        private BaseEntry toDeleteFrom = null;

        override protected void Iterate(List<BaseEntry> children)
        {
            if (Route.Count > 0)
            {
                // The name is popped before the children are visited so the next level sees the
                // following route entry, and pushed back afterwards so the route is whole again
                // for the caller.
                string name = Route.Pop();
                foreach (BaseEntry be in children)
                {
                    if (be.AccessName.Equals(name))
                    {
                        XmlNode backElement = currentElement;
                        if (tagsElements.Length > be.Level && tagsElements[be.Level] != null)
                        {                            
                            if (tagsCollection.Length > be.Level && tagsCollection[be.Level] != null)
                            {
                                // A wrapping collection element already under the current element
                                // is reused; otherwise one is appended.
                                bool exist = false;                                
                                foreach (XmlNode node in currentElement.ChildNodes)
                                {
                                    if (node.Name.Equals(tagsCollection[be.Level]))
                                    {
                                        exist = true;
                                        currentElement = node;
                                    }
                                }
                                if(!exist)
                                {
                                    currentElement = currentElement.AppendChild(DDXml.CreateElement(tagsCollection[be.Level]));
                                }
                            }
                            // The named element itself is always appended anew, even if one with
                            // the same name is already there.
                            currentElement = currentElement.AppendChild(DDXml.CreateElement(tagsElements[be.Level]));
                            XmlAttribute attr = currentElement.Attributes.Append(ddXml.CreateAttribute(attributeName));
                            attr.Value = be.AccessName;
                        } 
                        be.AcceptVisitor(this);

                        // Restoring the element means a further child with the same access name is
                        // written beside this branch, not inside it.
                        currentElement = backElement;
                    }
                }
                Route.Push(name);
            }
        }

        protected override void Visit(BaseEntry o, List<BaseEntry> children)
        {
            // Level 2 is taken as the container and level 3 as the entry to remove; every level
            // still continues down the route.
            switch (o.Level)
            {
                case 2:
                    toDeleteFrom = o;
                    break;
                case 3:
                    toDelete = o;
                    break;
            }
            
            Iterate(children);
        }

        /// <summary>
        /// A null root does nothing. At most one entry is removed per call, and only when both
        /// levels were reached on the route and the container still holds the item.
        /// </summary>
        public void Reset(BaseEntry omRoot)
        {
            if (omRoot == null)
            {
                return;
            }
            
            // collect the object model
            omRoot.AcceptVisitor(this);                
            // if something was found in the input and removed from 
            // object model, remove it from the tree
            if (toDelete != null && toDeleteFrom != null && toDeleteFrom.ChildItems.Contains(toDelete))
            {
                toDeleteFrom.ChildItems.Remove(toDelete);
            }
        }
    }
}
