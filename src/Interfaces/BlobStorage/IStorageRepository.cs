/*
 * Contract for blob storage keyed by call-off id, file name and attachment type. Delete takes and
 * returns a CalloffDto, while the other methods return Azure SDK responses, streams or paged blob
 * items directly.
 */
using Application.Constants;
using Application.Models.CallOffDto;
using Azure;
using Azure.Storage.Blobs.Models;
using Microsoft.AspNetCore.Http;

namespace Application.Interfaces.BlobStorage;

public interface IStorageRepository
{
    Task<CalloffDto> DeleteBlobAsync(CalloffDto calloffDto, string fileName, AttachmentType attachmentType);

    Task<Response<BlobProperties>> GetBlobMetadataAsync(Guid calloffId, string fileName, AttachmentType attachmentType);

    Task<Stream> GetBlobAsync(Guid calloffId, string fileName, AttachmentType attachmentType);

    Task<Response<BlobContentInfo>> UploadBlobAsync(Guid calloffId, IFormFile file, Guid fileIdForDatabase, AttachmentType attachmentType);

    Task<IAsyncEnumerable<Page<BlobItem>>> GetAllBlobsAsync();
}
