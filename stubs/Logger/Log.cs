// Stand-in for the maker's logger (Logger_.NET_.Log), which no registry serves: only the members
// that DraleLorAPIService uses, appending one line a call to a daily file in LogPath.
using Newtonsoft.Json;

namespace Logger_.NET_
{
    public class Log
    {
        // Shared by every instance, so calls from any thread or service write one whole line at a time.
        private static readonly object writeLock = new object();

        public string Product { get; set; } = "";
        public string AppVersion { get; set; } = "";
        public string Vendor { get; set; } = "";
        public string LogPath { get; set; } = "";

        public void Info(string source, object message) => Write("INFO", source, message);

        public void Error(string source, object message) => Write("ERROR", source, message);

        private void Write(string level, string source, object message)
        {
            string text = message switch
            {
                string s => s,
                Exception ex => ex.ToString(),
                _ => JsonConvert.SerializeObject(message)
            };
            DateTime now = DateTime.Now;
            string line = $"{now:yyyy-MM-dd HH:mm:ss.fff} {level} [{Product} {AppVersion}] {source}: {text}{Environment.NewLine}";
            lock (writeLock)
            {
                Directory.CreateDirectory(LogPath);
                File.AppendAllText(Path.Combine(LogPath, $"{now:yyyy-MM-dd}.log"), line);
            }
        }
    }
}
