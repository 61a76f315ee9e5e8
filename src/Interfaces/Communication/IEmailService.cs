/*
 * Sends an email given only a recipient and a subject, and returns nothing.
 */
using Application.Models.CallOffDto;

namespace Application.Interfaces.Communication;

public interface IEmailService
{
    void SendEmail(string recipient, string subject);
}
