/*
 * Service-level storage contract: uploads and deletes return an updated CalloffDto, metadata comes
 * back as a CalloffAttachmentDto, and upload notes are optional. Parameter order differs from
 * IStorageRepository, with fileName before calloffId.
 */
using Application.Constants;
using Application.Models.CallOffDto;
using Microsoft.AspNetCore.Http;

namespace Application.Interfaces.BlobStorage;

public interface IStorageService {
    Task<IList<string>> GetAllFileNamesInContainer();

    Task<CalloffDto> UploadBlobsAsync(IEnumerable<IFormFile> file, AttachmentType attachmentType,
        CalloffDto calloffDto, string? notes = null);

    Task<Stream> GetBlobAsync(string fileName, Guid calloffId, AttachmentType attachmentType);

    Task<CalloffAttachmentDto> GetBlobMetaDataAsync(string fileName, Guid calloffId, AttachmentType attachmentType);

    Task<CalloffDto> DeleteAttachmentAsync(string fileName, CalloffDto calloffDto, AttachmentType attachmentType);
}
