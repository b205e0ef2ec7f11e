/*
 * Checks the three sender fields, then the sender address against a pattern, and only then builds
 * and sends the mail over SMTP; any exception while sending becomes OTHER. Only a SUCCESSFUL
 * result notifies the GuiManager, which must sit on the same object.
 */
using System.Net.Mail;
using System.Text.RegularExpressions;
using UnityEngine;

public class MailScript : MonoBehaviour { //sendet die Angebotsanfrage über den Mailserver
    public string absenderName;
    public string absenderMail;
    public string nachricht;
    public string empfaengerMail;
    public string mailserver = "localhost";
    public int port = 8025;

    public SendResult Send() {
        SendResult ergebnis = SendResult.SUCCESSFUL;
        if (string.IsNullOrEmpty(absenderName) || string.IsNullOrEmpty(absenderMail) || string.IsNullOrEmpty(nachricht)) {
            ergebnis = SendResult.FIELDS_EMPTY;
        } else if (!Regex.IsMatch(absenderMail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) {
            ergebnis = SendResult.INVALID_EMAIL;
        } else {
            try {
                MailMessage mail = new MailMessage(new MailAddress(absenderMail, absenderName), new MailAddress(empfaengerMail));
                mail.Subject = "Angebotsanfrage von " + absenderName;
                mail.Body = nachricht;
                new SmtpClient(mailserver, port).Send(mail);
            } catch (System.Exception fehler) {
                Debug.Log(fehler.Message);
                ergebnis = SendResult.OTHER;
            }
        }
        Debug.Log("Mail: " + ergebnis);
        if (ergebnis == SendResult.SUCCESSFUL) {
            GetComponent<GuiManager>().MailGesendet();
        }
        return ergebnis;
    }
}
