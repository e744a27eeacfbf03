// Stand-in for UnityEngine.WWWForm: builds a url-encoded or multipart/form-data POST body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's WWWForm, AddBinaryData here requires both fileName and mimeType, and there is
	/// no AddField overload taking an Encoding.
	/// </summary>
	public class WWWForm
	{
		class Part
		{
			public string name;
			public byte[] content;
			public string fileName;	// null for a plain text field
			public string mimeType;
		}

		readonly List<Part> parts = new List<Part>();
		readonly string boundary;
		bool containsFiles;

		public WWWForm()
		{
			boundary = "--------" + Guid.NewGuid().ToString("N");
		}

		public void AddField(string fieldName, string value)
		{
			parts.Add(new Part { name = fieldName, content = Encoding.UTF8.GetBytes(value ?? string.Empty), mimeType = "text/plain; charset=\"utf-8\"" });
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			containsFiles = true;
			parts.Add(new Part {
				name = fieldName,
				content = contents ?? new byte[0],
				fileName = fileName ?? string.Empty,
				mimeType = mimeType ?? "application/octet-stream"
			});
		}

		// Content-Type of the body that data returns (multipart once binary data was added).
		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> h = new Dictionary<string, string>();
				if (containsFiles) h["Content-Type"] = "multipart/form-data; boundary=" + boundary;
				else h["Content-Type"] = "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				if (!containsFiles) {
					// name=value&name=value, both escaped like WWW.EscapeURL.
					StringBuilder sb = new StringBuilder();
					foreach (Part p in parts) {
						if (sb.Length > 0) sb.Append('&');
						sb.Append(WWW.EscapeURL(p.name)).Append('=').Append(WWW.EscapeURL(Encoding.UTF8.GetString(p.content)));
					}
					return Encoding.UTF8.GetBytes(sb.ToString());
				}
				using (MemoryStream ms = new MemoryStream()) {
					foreach (Part p in parts) {
						StringBuilder head = new StringBuilder();
						head.Append("--").Append(boundary).Append("\r\n");
						head.Append("Content-Type: ").Append(p.mimeType).Append("\r\n");
						head.Append("Content-disposition: form-data; name=\"").Append(p.name).Append('"');
						if (p.fileName != null) head.Append("; filename=\"").Append(p.fileName).Append('"');
						head.Append("\r\n\r\n");
						Write(ms, head.ToString());
						ms.Write(p.content, 0, p.content.Length);
						Write(ms, "\r\n");
					}
					Write(ms, "--" + boundary + "--\r\n");
					return ms.ToArray();
				}
			}
		}

		static void Write(MemoryStream ms, string s)
		{
			byte[] b = Encoding.UTF8.GetBytes(s);
			ms.Write(b, 0, b.Length);
		}
	}
}
