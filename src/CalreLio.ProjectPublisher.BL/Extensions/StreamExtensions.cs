/*
 * Reads a stream to its end into one byte array, copying 4096-byte chunks into a list sized from
 * Length.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Extensions
{
    public static class StreamExtensions
    {
        public static async Task<byte[]> ReadAllBytes(this Stream stream, CancellationToken cancellation)
        {
            var allBytes = new List<byte>((int)stream.Length);
            byte[] buffer = new byte[4096];
            int bytesRead;

            while ((bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length, cancellation)) > 0)
            {
                // Only the first bytesRead bytes are new; the buffer's tail may still hold an
                // earlier chunk.
                allBytes.AddRange(buffer.Take(bytesRead));
            }
            return allBytes.ToArray();
        }
    }
}
