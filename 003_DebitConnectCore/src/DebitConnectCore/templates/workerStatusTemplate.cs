/*
 * Wraps the report body in a complete UTF-8 HTML page with a fixed title, heading and table style.
 * The body is inserted as given, so it must already be HTML.
 */
namespace DebitConnectCore.templates
{
    /// <summary>
    /// The HTML page of the worker's report mail.
    /// </summary>
    public static class workerStatusTemplate
    {
        public static string getTemplate(string inhalt)
        {
            return @"<!DOCTYPE html>
<html>
<head>
<meta charset=""utf-8"">
<title>DebitConnect Worker</title>
<style>
body { font-family: Arial, sans-serif; font-size: 13px; }
table { border-collapse: collapse; margin-bottom: 16px; }
td, th { border: 1px solid #999; padding: 3px 8px; }
</style>
</head>
<body>
<h2>DebitConnect Worker - Bericht</h2>
" + inhalt + @"
</body>
</html>";
        }
    }
}
