/*
 * Holds the connector's settings: the two port numbers are read from and written to a JSON file
 * beside the executing assembly, while the options marked JsonIgnore are never written to it.
 * LoadConfig reads that file under a lock it shares with Save. If the file is missing, or reading
 * or parsing throws, LoadConfig builds a default instance (IO port 5000, callback port 5001) and
 * immediately writes it back. The port setters raise their change events on every assignment, so
 * listeners can react when a port is changed at runtime.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Reflection;


namespace QuikLuaConnector
{
    internal class ConnectorConfig: IConnectorConfig
    {
        /// <summary>
        /// The path is recomputed on each access from the folder of the executing assembly, so the
        /// file always sits next to the connector binary.
        /// </summary>
        private static string ConfigFile
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "QuikLuaConnector.cfg"); }
        }

        /// <summary>
        /// Excluded from serialization, so this value never appears in the saved file.
        /// </summary>
        [JsonIgnore]
        public bool AutoReconnect { get; set; }

        private int _Server_IO_Port;

        /// <summary>
        /// Raised from the Server_IO_Port setter on every assignment, even when the new value
        /// equals the old one.
        /// </summary>
        public event EventHandler IO_PortChanged;

        /// <summary>
        /// Порт для IO сообщений
        /// </summary>
        [JsonProperty(PropertyName = "IO_Port", Required = Required.Always)]
        public int Server_IO_Port { get { return _Server_IO_Port; } set { _Server_IO_Port = value; if (IO_PortChanged != null) IO_PortChanged(this, EventArgs.Empty); } }

        private int _Server_CB_Port;

        public event EventHandler CB_PortChanged;

        /// <summary>
        /// Порт для CallBack сообщений
        /// </summary>
        [JsonProperty(PropertyName = "CB_Port", Required = Required.Always)]
        public int Server_CB_Port { get { return _Server_CB_Port; } set { _Server_CB_Port = value; if (CB_PortChanged != null) CB_PortChanged(this, EventArgs.Empty); } }

        [JsonIgnore]
        public int MaxCallbackQueueLength { get; set; }

        /// <summary>
        /// Backing fields are set directly here, not through the properties, so no change events
        /// fire while the object is being built.
        /// </summary>
        public ConnectorConfig()
        {
            MaxCallbackQueueLength = Int32.MaxValue;
            AutoReconnect = true;
            _Server_IO_Port = 5000;
            _Server_CB_Port = 5001;
        }

        /// <summary>
        /// Shared by LoadConfig and Save so that a read and a write of the file within this process
        /// never overlap.
        /// </summary>
        private static readonly object lockObject = new object();

        /// <summary>
        /// Загружает конфигурацию приложения
        /// </summary>
        public static ConnectorConfig LoadConfig()
        {
            ConnectorConfig config = null;
            lock (lockObject)
            {
                // A missing file leaves config null, which sends control to the default-and-save
                // branch below.
                if (File.Exists(ConfigFile))
                {
                    try
                    {
                        using (StreamReader file = new StreamReader(ConfigFile))
                        {
                            config = file.ReadToEnd().FromJson<ConnectorConfig>();
                        }
                    }
                    catch 
                    {
                    }
                }
            }

            // Reached both when there is no file and when reading or parsing failed; in either
            // case the file on disk is overwritten with defaults.
            if (config == null)
            {
                config = new ConnectorConfig();
                config.Save();
            }
            return config;
        }

        /// <summary>
        /// Сохраняет конфигурацию приложения
        /// </summary>
        public void Save()
        {
            lock (lockObject)
            {
                try
                {
                    // StreamWriter replaces any existing content; a failure to write is swallowed,
                    // so callers get no signal that nothing was saved.
                    using (StreamWriter file = new StreamWriter(ConfigFile))
                    {
                        string json = this.ToJson();
                        file.Write(json);
                    }
                }
                catch
                {
                }
            }
        }
    
    }
}
