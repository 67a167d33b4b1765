/*
 * Holds the request, response stream, buffered body and final bytes of one web download.
 */
using System.IO;
using System.Net;

internal sealed class DownloadState
{
    public WebRequest Request;
    public MemoryStream Body;
    public Stream Response;
    public byte[] Payload;
}
