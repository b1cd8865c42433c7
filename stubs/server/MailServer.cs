// Stands in for the SMTP server the sign-up code goes through: netDumbster on 127.0.0.1, printing each mail it gets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using MimeKit;
using netDumbster.smtp;

namespace StandIn
{
    public class MailServer
    {
        public class Mail
        {
            public string To;
            public string Subject;
            public string Body;
        }

        public int Port { get; private set; }
        SimpleSmtpServer smtp;
        List<Mail> received = new List<Mail>();

        // the mails received so far, oldest first
        public Mail[] Received
        {
            get { lock (received) return received.ToArray(); }
        }

        // port 0: a free one
        public void Start(int port = 0)
        {
            Port = port != 0 ? port : Ports.Free();
            smtp = Configuration.Configure().WithAddress(IPAddress.Loopback).WithPort(Port).Build();
            smtp.MessageReceived += onMessage;
        }

        public void Stop()
        {
            smtp.Stop();
        }

        void onMessage(object sender, MessageReceivedArgs e)
        {
            MimeMessage m = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(e.Message.Data)));
            Mail mail = new Mail
            {
                To = string.Join(", ", e.Message.ToAddresses.Select(a => a.Address)),
                Subject = m.Subject,
                Body = m.TextBody,
            };
            lock (received)
                received.Add(mail);
            Console.WriteLine("mail to {0}: {1}\n{2}", mail.To, mail.Subject, mail.Body);
        }
    }
}
