/*
 * Exercises the call-off API's storage endpoints over HTTP through the shared CallOffApi fixture,
 * with bid-manager and unit-manager clients taken from it. Each test creates its own call-off and
 * builds its upload bodies with Form. The first test follows one set of files through upload,
 * their listing on the call-off, download, the storage list and deletion. The other tests check
 * the status code and error text when a file or a batch is refused.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace CallOff.Tests;

[Collection(nameof(CallOffApi))]
public class StorageTests(CallOffApi api)
{
    private static readonly byte[] Pdf = Encoding.ASCII.GetBytes("%PDF-1.7 test document");
    private static readonly byte[] Docx = [0x50, 0x4B, 0x03, 0x04, 1, 2, 3, 4];

    /// <summary>
    /// Builds the multipart body that both upload endpoints read. The notes value is fixed, and the
    /// first test reads it back. A lone file goes under the field "file" for store-attachment; two
    /// or more go under "files" for store-attachments.
    /// </summary>
    private static MultipartFormDataContent Form(string calloffId, int attachmentType, params (string name, byte[] bytes)[] files)
    {
        var form = new MultipartFormDataContent
        {
            { new StringContent(calloffId), "calloffId" },
            { new StringContent(attachmentType.ToString()), "attachmentType" },
            { new StringContent("Sent by a test"), "notes" }
        };
        foreach (var (name, bytes) in files)
        {
            var content = new ByteArrayContent(bytes);
            // Only the ".pdf" suffix gets application/pdf, so "terms.docx" is sent as
            // application/octet-stream.
            content.Headers.ContentType = new MediaTypeHeaderValue(name.EndsWith(".pdf") ? "application/pdf" : "application/octet-stream");
            form.Add(content, files.Length == 1 ? "file" : "files", name);
        }
        return form;
    }

    [Fact]
    public async Task FilesAreUploadedDownloadedListedAndDeleted()
    {
        var bidManager = api.BidManager();
        var id = await bidManager.CreateCallOff();

        // Type 1 upload by the bid manager: both files become one contribution, and their names
        // come back in upload order.
        var upload = await bidManager.PostAsync("storage/store-attachments", Form(id, 1, ("brief.pdf", Pdf), ("terms.docx", Docx)));
        Assert.Equal(HttpStatusCode.OK, upload.StatusCode);
        var attachments = Assert.Single((await bidManager.GetJson($"callOff/Get?id={id}"))["attachmentContributions"]!.AsArray())!;
        Assert.Equal("bid.manager@calloff.example", (string)attachments["authorEmail"]!);
        Assert.Equal(["brief.pdf", "terms.docx"], attachments["files"]!.AsArray().Select(f => (string)f!["fileName"]!));

        var unitManager = api.UnitManager();
        // Type 0 stores a CV; after this unit-manager upload the call-off's status field reads 2.
        Assert.Equal(HttpStatusCode.OK, (await unitManager.PostAsync("storage/store-attachment", Form(id, 0, ("ConsultantCV.pdf", Pdf)))).StatusCode);
        var calloff = await unitManager.GetJson($"callOff/Get?id={id}");
        Assert.Equal(2, (int)calloff["status"]!);
        var cv = Assert.Single(calloff["cvContributions"]!.AsArray())!;
        Assert.Equal("unit.manager@calloff.example", (string)cv["authorEmail"]!);
        Assert.Equal("Sent by a test", (string)cv["notes"]!);
        Assert.Equal("ConsultantCV.pdf", (string)cv["files"]![0]!["fileName"]!);

        // The file is found by call-off id, name and type, and the PDF media type is echoed back;
        // an unknown name gives 404.
        var download = await unitManager.GetAsync($"storage/get-attachment?calloffId={id}&fileName=brief.pdf&attachmentType=1");
        Assert.Equal(Pdf, await download.Content.ReadAsByteArrayAsync());
        Assert.Equal("application/pdf", download.Content.Headers.ContentType!.MediaType);
        Assert.Equal(HttpStatusCode.NotFound, (await unitManager.GetAsync($"storage/get-attachment?calloffId={id}&fileName=none.pdf&attachmentType=1")).StatusCode);

        // List names each blob "id/ATTACHMENT/name" for type 1 and "id/CV/name" for type 0.
        var names = (await bidManager.GetJson("storage/List")).AsArray().Select(n => (string)n!).ToList();
        Assert.Contains($"{id}/ATTACHMENT/terms.docx", names);
        Assert.Contains($"{id}/CV/ConsultantCV.pdf", names);

        // Deleting drops the file from both the contribution and the list, so a second delete of
        // the same name gives 404.
        Assert.Equal(HttpStatusCode.OK, (await bidManager.DeleteAsync($"storage/delete-attachment?calloffId={id}&fileName=brief.pdf&attachmentType=1")).StatusCode);
        var remaining = (await bidManager.GetJson($"callOff/Get?id={id}"))["attachmentContributions"]![0]!["files"]!.AsArray();
        Assert.Equal(["terms.docx"], remaining.Select(f => (string)f!["fileName"]!));
        Assert.DoesNotContain($"{id}/ATTACHMENT/brief.pdf", (await bidManager.GetJson("storage/List")).AsArray().Select(n => (string)n!));
        Assert.Equal(HttpStatusCode.NotFound, (await bidManager.DeleteAsync($"storage/delete-attachment?calloffId={id}&fileName=brief.pdf&attachmentType=1")).StatusCode);
    }

    [Theory]
    [InlineData("notes.txt", "hello", "The file extension is not allowed, allowed extensions, .pdf, .docx, .doc.")]
    [InlineData("empty.pdf", "", "File is empty")]
    [InlineData("fake.pdf", "not a pdf", "Signature mismatch on file.")]
    [InlineData("MyCV.doc", "\u00d0\u00cf\u0011\u00e0\u00a1\u00b1\u001a\u00e1", "The file extension for CVs is not allowed, allowed extensions .pdf, .docx.")]
    public async Task AnUnfitFileIsRefused(string name, string content, string message)
    {
        var client = api.BidManager();
        // Latin1 turns each character into one byte, so the escaped string is sent byte for byte
        // and "" gives a zero-length file.
        var upload = await client.PostAsync("storage/store-attachment", Form(await client.CreateCallOff(), 1, (name, Encoding.Latin1.GetBytes(content))));
        Assert.Equal(HttpStatusCode.BadRequest, upload.StatusCode);
        // Contains rather than Equal, since the body may carry more than the message.
        Assert.Contains(message, await upload.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task ABatchWithADuplicateNameIsRefused()
    {
        var client = api.BidManager();
        // Three files go under "files"; the exact error names the repeated "a.pdf" once.
        var upload = await client.PostAsync("storage/store-attachments", Form(await client.CreateCallOff(), 1, ("a.pdf", Pdf), ("a.pdf", Pdf), ("b.pdf", Pdf)));
        Assert.Equal(HttpStatusCode.BadRequest, upload.StatusCode);
        Assert.Equal("Filenames must be unique: a.pdf", await upload.Content.ReadAsStringAsync());
    }
}
