// Stand-in for the IIS configuration library Microsoft.Web.Administration (not served here): only the
// members this project calls. The configuration is kept in memory for the life of the process; no IIS is
// read or written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Web.Administration
{
    /// <summary>
    /// Works on its own copy of the configuration; CommitChanges publishes the copy so later
    /// ServerManager instances see it, and leaves this one's configuration read only, as IIS does.
    /// </summary>
    public class ServerManager : IDisposable
    {
        // Committed sections: section path -> elements (each a name and its attributes).
        private static readonly Dictionary<string, List<ConfigurationElement>> Committed =
            new Dictionary<string, List<ConfigurationElement>>(StringComparer.OrdinalIgnoreCase);

        private static readonly object Sync = new object();

        private Configuration _applicationHost;
        private bool _disposed;

        public Configuration GetApplicationHostConfiguration()
        {
            CheckNotDisposed();
            return _applicationHost ?? (_applicationHost = new Configuration());
        }

        /// <summary>Publishes every section read through this manager, with the changes made to it.</summary>
        public void CommitChanges()
        {
            CheckNotDisposed();
            if (_applicationHost == null) return;
            lock (Sync)
            {
                foreach (var section in _applicationHost.LoadedSections)
                {
                    Committed[section.SectionPath] = section.Collection.Select(e => e.Copy()).ToList();
                    section.Collection.IsReadOnly = true;
                }
            }
            _applicationHost.IsReadOnly = true;
        }

        public void Dispose()
        {
            _disposed = true;
        }

        internal static List<ConfigurationElement> ReadCommitted(string sectionPath)
        {
            lock (Sync)
            {
                return Committed.TryGetValue(sectionPath, out var elements)
                    ? elements.Select(e => e.Copy()).ToList()
                    : new List<ConfigurationElement>();
            }
        }

        private void CheckNotDisposed()
        {
            if (_disposed) throw new ObjectDisposedException(nameof(ServerManager));
        }
    }

    public class Configuration
    {
        private readonly Dictionary<string, ConfigurationSection> _sections =
            new Dictionary<string, ConfigurationSection>(StringComparer.OrdinalIgnoreCase);

        internal Configuration()
        {
        }

        internal IEnumerable<ConfigurationSection> LoadedSections => _sections.Values;

        internal bool IsReadOnly { get; set; }

        /// <summary>Returns the section at the path (e.g. "system.webServer/staticContent").</summary>
        public ConfigurationSection GetSection(string sectionPath)
        {
            if (string.IsNullOrEmpty(sectionPath)) throw new ArgumentNullException(nameof(sectionPath));
            if (!_sections.TryGetValue(sectionPath, out var section))
            {
                section = new ConfigurationSection(sectionPath, ServerManager.ReadCommitted(sectionPath));
                section.Collection.IsReadOnly = IsReadOnly;
                _sections[sectionPath] = section;
            }
            return section;
        }
    }

    public class ConfigurationSection
    {
        internal ConfigurationSection(string sectionPath, List<ConfigurationElement> elements)
        {
            SectionPath = sectionPath;
            Collection = new ConfigurationElementCollection(elements);
        }

        internal string SectionPath { get; }

        internal ConfigurationElementCollection Collection { get; }

        /// <summary>The section's default collection (e.g. the mimeMap entries of staticContent).</summary>
        public ConfigurationElementCollection GetCollection()
        {
            return Collection;
        }
    }

    public class ConfigurationElement
    {
        private readonly Dictionary<string, object> _attributes =
            new Dictionary<string, object>(StringComparer.Ordinal);

        internal ConfigurationElement(string elementName)
        {
            ElementName = elementName;
        }

        internal string ElementName { get; }

        /// <summary>An attribute's value; null when the attribute is not set.</summary>
        public object this[string attributeName]
        {
            get => _attributes.TryGetValue(attributeName, out var value) ? value : null;
            set => _attributes[attributeName] = value;
        }

        internal ConfigurationElement Copy()
        {
            var copy = new ConfigurationElement(ElementName);
            foreach (var pair in _attributes)
            {
                copy._attributes[pair.Key] = pair.Value;
            }
            return copy;
        }
    }

    public class ConfigurationElementCollection : IEnumerable<ConfigurationElement>
    {
        private readonly List<ConfigurationElement> _elements;

        internal ConfigurationElementCollection(List<ConfigurationElement> elements)
        {
            _elements = elements;
        }

        /// <summary>Makes an element for this collection; it is not part of it until Add.</summary>
        public ConfigurationElement CreateElement(string elementTagName)
        {
            if (string.IsNullOrEmpty(elementTagName)) throw new ArgumentNullException(nameof(elementTagName));
            return new ConfigurationElement(elementTagName);
        }

        internal bool IsReadOnly { get; set; }

        public ConfigurationElement Add(ConfigurationElement element)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            if (IsReadOnly) throw new InvalidOperationException("The configuration is read only: it was committed by CommitChanges.");
            _elements.Add(element);
            return element;
        }

        public IEnumerator<ConfigurationElement> GetEnumerator()
        {
            return _elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
