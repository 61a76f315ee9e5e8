/*
 * Categories a stored file can belong to, passed through both storage interfaces.
 */
namespace Application.Constants;

public enum AttachmentType {
    CV,
    ATTACHMENT,
    OTHER
}
