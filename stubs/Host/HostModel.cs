// Stand-in for the host IDE's object model (application, project, connections, pages, components, project files),
// built from a project description file. It holds and hands back what the description gives it:
//
// <application options="options.txt" translations="texts.txt">    the IDE: its options store and texts (the
//                                                 CCOPTIONSLib/CCLANGLib stand-ins over these files), the open project
//   <project path="example.ccs" siteLanguage="en">             Path (relative to this file), getProperty(...)
//     <connection name="Pg" connectionType="ODBC" connectionString="BackEndPg" login="backend" password="backend"/>
//     <page name="customers" path="customers.html" start="0" end="950">    Path = the template file
//       <component type="Grid" name="customers" start="120" end="900" connection="Pg">   startIdx/endIdx (-1 if absent)
//         <component type="Label" name="name" start="300" end="306"/>
//       </component>
//     </page>
//   </project>
// </application>
//
// Every attribute is a property (getProperty; "" when absent), "name" is Name (unless "Name" names the object apart
// from its properties, as an action's kind: <action Name="Set Row Style" name="rowStyle" styles="a;b"/>) and "type"
// is Type (else the element name, capitalised). Child elements form collections named by the element name plus "s"
// (get_Collection, case ignored, counted from 1): project.get_Collection("Connections"), components, pages,
// application.databases, a component's serverEvents and their actions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CCPROJECTLib;

namespace Host
{
    public static class HostModel
    {
        /// <summary>
        /// Reads a project description and returns its project, the object the IDE hands to the dialogs.
        /// </summary>
        public static HostProject Load(string file)
        {
            XElement root = XElement.Load(file);
            return new HostApplication(root, Path.GetDirectoryName(Path.GetFullPath(file))).project;
        }
    }

    public class HostApplication : HostObject
    {
        public HostApplication(XElement root, string folder)
        {
            project = new HostProject(root.Element("project"), this, folder);
            databases = new HostCollection(project, root.Elements("database"), "database", folder);
            // The IDE's options store and texts: the files the description names, if any.
            if (root.Attribute("options") != null)
            {
                CCOPTIONSLib.OptionsDataClass.FilePath = Path.Combine(folder, (string)root.Attribute("options"));
            }
            options = new CCOPTIONSLib.OptionsDataClass();
            Translations = root.Attribute("translations") != null ? new CCLANGLib.CCTranslationsClass(Path.Combine(folder, (string)root.Attribute("translations"))) : new CCLANGLib.CCTranslationsClass();
        }

        protected override Type[] Serves { get { return new[] { typeof(Application) }; } }

        public HostProject project { get; private set; }
        public HostCollection databases { get; private set; }
        public object options { get; private set; }
        public object Translations { get; private set; }
        public HostResources Resources { get; } = new HostResources();

        /// <summary>
        /// The IDE's own data dictionary object model; null unless the caller sets one.
        /// </summary>
        public object DDObjectModel { get; set; }
    }

    /// <summary>
    /// A project object: a connection, a component, a database entry; the base of page and project.
    /// </summary>
    public class HostItem : HostObject
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();
        private readonly Dictionary<string, HostCollection> _collections = new Dictionary<string, HostCollection>(StringComparer.OrdinalIgnoreCase);
        private readonly string _kind;

        public HostItem(XElement element, HostItem parent, string folder)
        {
            Parent = parent;
            XML = element.ToString();
            _kind = element.Name.LocalName;
            foreach (XAttribute attribute in element.Attributes())
            {
                _properties[attribute.Name.LocalName] = attribute.Value;
            }
            Type = getProperty("type");
            if (Type.Length == 0)
            {
                Type = char.ToUpper(_kind[0]) + _kind.Substring(1);
            }
            foreach (IGrouping<string, XElement> group in element.Elements().GroupBy(e => e.Name.LocalName))
            {
                _collections[group.Key + "s"] = new HostCollection(this, group, group.Key, folder);
            }
        }

        protected override Type[] Serves
        {
            get
            {
                switch (_kind)
                {
                    case "database": return new[] { typeof(BraraDor.IDatabase) };
                    case "serverEvent": return new[] { typeof(ComponentEvent) };
                    case "action": return new[] { typeof(CCAction) };
                    default: return new[] { typeof(CCComponent), typeof(CCBase) };
                }
            }
        }

        public HostItem Parent { get; private set; }
        public string Name { get { return getProperty("Name").Length > 0 ? getProperty("Name") : getProperty("name"); } }
        public string Type { get; private set; }
        /// <summary>
        /// The object as the IDE serialises it: its element in the description.
        /// </summary>
        public string XML { get; private set; }
        public int startIdx { get { return getProperty("start").Length > 0 ? int.Parse(getProperty("start")) : -1; } }
        public int endIdx { get { return getProperty("end").Length > 0 ? int.Parse(getProperty("end")) : -1; } }

        public virtual HostProject project { get { return Parent.project; } }
        public HostApplication Application { get { return project.App; } }
        public HostItem page { get { return this is HostPage || Parent == null ? this : Parent.page; } }

        public string getProperty(string name)
        {
            string value;
            return _properties.TryGetValue(name, out value) ? value : "";
        }

        public void putProperty(string name, string value)
        {
            _properties[name] = value;
        }

        public HostCollection get_Collection(string name)
        {
            HostCollection collection;
            if (!_collections.TryGetValue(name, out collection))
            {
                collection = _collections[name] = new HostCollection(this, new XElement[0], name, null);
            }
            return collection;
        }

        public HostCollection components { get { return get_Collection("components"); } }
        public HostCollection features { get { return get_Collection("features"); } }
        public HostCollection ServerEvents { get { return get_Collection("serverEvents"); } }
        public HostCollection actions { get { return get_Collection("actions"); } }

        public HostItem getComponentByName(string name)
        {
            return components.Items.FirstOrDefault(c => c.Name == name);
        }
    }

    public class HostPage : HostItem
    {
        public HostPage(XElement element, HostItem parent, string folder) : base(element, parent, folder)
        {
            Path = System.IO.Path.Combine(folder, getProperty("path"));
        }

        protected override Type[] Serves { get { return new[] { typeof(CCPage), typeof(CCComponent), typeof(CCBase) }; } }

        public string Path { get; private set; }
        public DesignMode DesignMode { get; set; }

        public string get_TemplateContent(bool fireEvent)
        {
            return File.ReadAllText(Path);
        }

        /// <summary>
        /// The IDE re-reads the component tree from the template here; the description already gave it.
        /// </summary>
        public void synchronize()
        {
        }

        /// <summary>
        /// The IDE generates the page's code here; the stand-in has no code generator.
        /// </summary>
        public void generate()
        {
        }
    }

    public class HostProject : HostItem
    {
        public HostProject(XElement element, HostApplication application, string folder) : base(element, null, folder)
        {
            App = application;
            Path = System.IO.Path.Combine(folder, getProperty("path"));
            directory = new HostDirectory(System.IO.Path.GetDirectoryName(Path));
            Resources = new HostResources();
            // The IDE creates the project's connections object over the project.
            connections = new CCDB.Connections();
        }

        protected override Type[] Serves { get { return new[] { typeof(CCProject), typeof(CCComponent), typeof(CCBase) }; } }

        internal HostApplication App { get; private set; }
        public override HostProject project { get { return this; } }
        public string Path { get; private set; }
        public HostDirectory directory { get; private set; }
        public HostResources Resources { get; private set; }
        public HostFiles Files { get { return Resources.Files; } }
        public HostCollection pages { get { return get_Collection("pages"); } }
        public object connections { get; private set; }
        public HostSCAdapter SCAdapter { get; } = new HostSCAdapter();
        public object CurrentPage { get { return null; } }

        /// <summary>
        /// The page of the description with the given name, as the code gets it.
        /// </summary>
        public ICCPage Page(string name)
        {
            return (ICCPage)pages.Items.First(p => p.Name == name).Proxy;
        }

        public void generate()
        {
        }

        public event _ICCProjectEvents_ObjectStateChangedEventHandler ObjectStateChanged;
        public event _ICCProjectEvents_CCObjectChangedEventHandler CCObjectChanged;
        public event _ICCProjectEvents_ProjectGeneratingEventHandler ProjectGenerating;
    }

    /// <summary>
    /// A collection of project objects, counted from 1. As the project's pages it holds the loaded pages: at first
    /// every described page; close takes a page out, Load brings it back.
    /// </summary>
    public class HostCollection : HostObject, IEnumerable
    {
        public readonly List<HostItem> Items;
        private readonly List<HostItem> _described;

        public HostCollection(HostItem parent, IEnumerable<XElement> elements, string kind, string folder)
        {
            _described = elements.Select(e => kind == "page" ? new HostPage(e, parent, folder) : new HostItem(e, parent, folder)).ToList();
            Items = _described.ToList();
        }

        protected override Type[] Serves { get { return new[] { typeof(CCCollection), typeof(CCPages), typeof(ComponentEvents), typeof(CCActions) }; } }

        public int Count { get { return Items.Count; } }
        public HostItem this[int index] { get { return Items[index - 1]; } }

        public HostItem get_ItemByIndex(int index)
        {
            return this[index];
        }

        public IEnumerator GetEnumerator()
        {
            return Items.Select(i => i.Proxy).GetEnumerator();
        }

        public HostItem Load(string path)
        {
            HostItem page = _described.FirstOrDefault(p => SamePath(((HostPage)p).Path, path));
            if (page != null && !Items.Contains(page))
            {
                Items.Add(page);
            }
            return page;
        }

        public bool get_isOpened(string path)
        {
            return Items.Any(p => SamePath(((HostPage)p).Path, path));
        }

        public void close(HostItem page)
        {
            Items.Remove(page);
        }

        /// <summary>
        /// Paths as the IDE compares them: case and separators ignored.
        /// </summary>
        private static bool SamePath(string a, string b)
        {
            return string.Equals(Path.GetFullPath(a.Replace('\\', '/')), Path.GetFullPath(b.Replace('\\', '/')), StringComparison.OrdinalIgnoreCase);
        }
    }

    public class HostDirectory : HostObject
    {
        public HostDirectory(string path)
        {
            Path = path;
        }

        protected override Type[] Serves { get { return new[] { typeof(ICCSDirectory) }; } }

        public string Path { get; private set; }
    }

    public class HostResources : HostObject
    {
        protected override Type[] Serves { get { return new[] { typeof(Resources), typeof(ResLanguages) }; } }

        public HostFiles Files { get; } = new HostFiles();

        /// <summary>
        /// The site languages with their translations; the description gives none.
        /// </summary>
        public HostResources Languages { get { return this; } }

        public object get_ItemByLangAndCountry(string lang, string country)
        {
            return null;
        }

        public object get_ItemByLangID(string id)
        {
            return null;
        }
    }

    /// <summary>
    /// The files of the project, keyed by path.
    /// </summary>
    public class HostFiles : HostObject
    {
        private readonly List<HostFile> _files = new List<HostFile>();

        protected override Type[] Serves { get { return new[] { typeof(ICCSFiles), typeof(ICCObjectFiles) }; } }

        public HostFile GetFile(string path)
        {
            return _files.FirstOrDefault(f => string.Equals(f.Path, Path.GetFullPath(path), StringComparison.OrdinalIgnoreCase));
        }

        public HostFile AddFile(string path)
        {
            HostFile file = GetFile(path);
            if (file == null)
            {
                _files.Add(file = new HostFile(Path.GetFullPath(path)));
            }
            return file;
        }

        public void RemoveFile(HostFile file)
        {
            _files.Remove(file);
        }
    }

    /// <summary>
    /// A project file: the text is read from disk when first asked for and written back by Save.
    /// </summary>
    public class HostFile : HostObject
    {
        private string _content;
        private DateTime _read;

        public HostFile(string path)
        {
            Path = path;
        }

        protected override Type[] Serves { get { return new[] { typeof(ICCSFile) }; } }

        public string Path { get; private set; }
        public string Name { get { return System.IO.Path.GetFileName(Path); } }
        public bool Exists { get { return File.Exists(Path); } }

        public string TemplateContent
        {
            get
            {
                if (_content == null)
                {
                    _read = File.GetLastWriteTimeUtc(Path);
                    _content = Exists ? File.ReadAllText(Path) : "";
                }
                return _content;
            }
            set { _content = value; Dirty = true; }
        }

        /// <summary>
        /// Set when the text is changed, cleared when it is saved.
        /// </summary>
        public bool Dirty { get; set; }

        /// <summary>
        /// True when the file on disk changed after its text was read.
        /// </summary>
        public bool ModifiedExternally { get { return _content != null && File.GetLastWriteTimeUtc(Path) != _read; } }

        public void Save()
        {
            File.WriteAllText(Path, TemplateContent);
            _read = File.GetLastWriteTimeUtc(Path);
            Dirty = false;
        }

        /// <summary>
        /// Drops the text read, so that it is read from disk again.
        /// </summary>
        public void Load()
        {
            _content = null;
            Dirty = false;
        }

        public void Delete()
        {
            File.Delete(Path);
            _content = null;
        }
    }

    /// <summary>
    /// The source control adapter of a project not under source control: every file is editable.
    /// </summary>
    public class HostSCAdapter : HostObject
    {
        protected override Type[] Serves { get { return new[] { typeof(ISCAdapter) }; } }

        public void GetObjectState(object file, ref bool controlled, ref bool canEdit)
        {
            controlled = false;
            canEdit = true;
        }

        public void ExecCommand(string command, ref object file, ref object options)
        {
        }
    }
}
