/*
 * Reads and writes call-off files as blobs. On deletion it also removes the file from the call-off
 * DTO it is given. Blob names come from one helper, so uploads, reads and deletes agree on them.
 */
using Application.Constants;
using Application.Interfaces.BlobStorage;
using Application.Models.CallOffDto;
using Azure;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;

namespace Infrastructure.BlobStorage;

/// <summary>
/// Keeps call-off files in one blob container, named "{calloffId}/{attachmentType}/{fileName}".
/// </summary>
public class StorageRepository : IStorageRepository
{
    private readonly BlobContainerClient _container;

    public StorageRepository(BlobServiceClient client, IConfiguration configuration)
    {
        // The container name comes from configuration, and a missing container is created
        // synchronously here; since the class is a singleton, this runs once per process.
        _container = client.GetBlobContainerClient(configuration["BlobStorage:ContainerName"]);
        _container.CreateIfNotExists();
    }

    /// <summary>
    /// Example: calloff C, type CV and file cv.pdf give C/CV/cv.pdf. Two files with the same name,
    /// calloff and type therefore share one blob.
    /// </summary>
    private BlobClient Blob(Guid calloffId, string fileName, AttachmentType attachmentType) =>
        _container.GetBlobClient($"{calloffId}/{attachmentType}/{fileName}");

    /// <summary>
    /// Throws FileNotFoundException when no contribution of that type holds the file.
    /// </summary>
    public async Task<CalloffDto> DeleteBlobAsync(CalloffDto calloffDto, string fileName, AttachmentType attachmentType)
    {
        // CV deletions search the CV contributions; any other type searches the attachment
        // contributions.
        var contributions = attachmentType == AttachmentType.CV ? calloffDto.CvContributions : calloffDto.AttachmentContributions;
        var contribution = contributions.FirstOrDefault(c => c.Files.Any(f => f.FileName == fileName))
            ?? throw new FileNotFoundException($"Calloff {calloffDto.Id} holds no file {fileName}.");
        // Only the first file of that name in that contribution is removed from the DTO, and the
        // blob is deleted afterwards; a blob that is already gone is not an error.
        contribution.Files.Remove(contribution.Files.First(f => f.FileName == fileName));
        await Blob(calloffDto.Id, fileName, attachmentType).DeleteIfExistsAsync();
        return calloffDto;
    }

    public Task<Response<BlobProperties>> GetBlobMetadataAsync(Guid calloffId, string fileName, AttachmentType attachmentType) =>
        Blob(calloffId, fileName, attachmentType).GetPropertiesAsync();

    public Task<Stream> GetBlobAsync(Guid calloffId, string fileName, AttachmentType attachmentType) =>
        Blob(calloffId, fileName, attachmentType).OpenReadAsync();

    public async Task<Response<BlobContentInfo>> UploadBlobAsync(Guid calloffId, IFormFile file, Guid fileIdForDatabase, AttachmentType attachmentType)
    {
        await using var content = file.OpenReadStream();
        // The upload's content type becomes the blob's, and the fileid metadata ties the blob to
        // its database id.
        return await Blob(calloffId, file.FileName, attachmentType).UploadAsync(content, new BlobUploadOptions
        {
            HttpHeaders = new BlobHttpHeaders { ContentType = file.ContentType },
            Metadata = new Dictionary<string, string> { ["fileid"] = fileIdForDatabase.ToString() }
        });
    }

    public Task<IAsyncEnumerable<Page<BlobItem>>> GetAllBlobsAsync() =>
        Task.FromResult<IAsyncEnumerable<Page<BlobItem>>>(_container.GetBlobsAsync().AsPages());
}
