using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace CalriRa.Core
{
    /// <summary>
    /// Keeps the installation's log lines and its install events until they are written to files.
    /// Steps log from the UI thread and from background work alike.
    /// </summary>
    public class Logger
    {
        private readonly List<string> lines = new List<string>();
        private readonly InstallEvents installEvents = new InstallEvents();

        public void LogEvent(string message)
        {
            Add("INFO", message);
        }

        public void LogError(string message)
        {
            Add("ERROR", message);
        }

        /// <summary>
        /// Records what happened to one installed entity, for the finish step's event list.
        /// </summary>
        public void LogInstallEvent(string entity, string message, InstallEventType eventType)
        {
            lock (lines)
            {
                installEvents.Events.Add(new InstallEvent { Entity = entity, Message = message ?? string.Empty, EventType = eventType });
            }
            Add(eventType.ToString().ToUpperInvariant(), entity + " " + message);
        }

        public void WriteToFile(string fileName)
        {
            lock (lines)
            {
                File.WriteAllLines(fileName, lines);
            }
        }

        public void WriteEventsToFile(string fileName)
        {
            lock (lines)
            {
                using (StreamWriter writer = new StreamWriter(fileName))
                {
                    new XmlSerializer(typeof(InstallEvents)).Serialize(writer, installEvents);
                }
            }
        }

        private void Add(string level, string message)
        {
            lock (lines)
            {
                lines.Add(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1} {2}", DateTime.Now, level, message));
            }
        }
    }

    /// <summary>
    /// The install events file (InstallationEvents.log), read back by the finish step.
    /// </summary>
    public class InstallEvents
    {
        public List<InstallEvent> Events { get; set; } = new List<InstallEvent>();
    }

    public class InstallEvent
    {
        public string Entity { get; set; }
        public string Message { get; set; }
        public InstallEventType EventType { get; set; }
    }

    /// <summary>
    /// An installed version of a product, found by the product plug-in, that the wizard can migrate.
    /// </summary>
    public class ProductVersion
    {
        public string Name { get; set; }
        public string Instance { get; set; }
        public string InstallType { get; set; }
        public string Version { get; set; }
        public string ServerName { get; set; }
        public string ServerUserName { get; set; }
        public string ServerUserPassword { get; set; }
        public string DatabaseName { get; set; }
        public string ProductKey { get; set; }
        public string InstallConfigPath { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} ({2})", Name, Version, Instance);
        }
    }
}
