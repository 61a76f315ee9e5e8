using Application.Constants;
using Application.Validators;

namespace Application.Models
{
    /// <summary>
    /// Form fields of an upload to a calloff; the notes apply to all files sent.
    /// </summary>
    public class CalloffFileRequest
    {
        public Guid CalloffId { get; set; }
        public AttachmentType AttachmentType { get; set; }
        public string? Notes { get; set; }
    }

    public class FileUploadRequest : CalloffFileRequest
    {
        /// <summary>
        /// The first two extensions are the ones allowed for CVs.
        /// </summary>
        [AllowedExtensions([".pdf", ".docx", ".doc"])]
        [MaxFileSize(10)]
        public IFormFile File { get; set; }
    }

    public class FilesUploadRequest : CalloffFileRequest
    {
        public List<IFormFile> Files { get; set; } = new();
    }
}
