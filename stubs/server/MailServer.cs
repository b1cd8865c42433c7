// Stands in for the SMTP server the sign-up code goes through: netDumbster on 127.0.0.1, printing each mail it gets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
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
        TcpListener front;
        List<SimpleSmtpServer> sessions = new List<SimpleSmtpServer>();
        List<Mail> received = new List<Mail>();

        // the mails received so far, oldest first
        public Mail[] Received
        {
            get { lock (received) return received.ToArray(); }
        }

        // on a free port
        public void Start()
        {
            front = new TcpListener(IPAddress.Loopback, 0);
            front.Start();
            Port = ((IPEndPoint)front.LocalEndpoint).Port;
            TcpListener l = front;
            new Thread(() => accept(l)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            front.Stop();
            lock (sessions)
                foreach (SimpleSmtpServer smtp in sessions.ToArray())
                    smtp.Stop();
        }

        // netDumbster serves one connection at a time, and an SmtpClient that is not disposed keeps its
        // connection open after Send: so each connection gets a netDumbster of its own, relayed from Port
        void accept(TcpListener l)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = l.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                SimpleSmtpServer smtp = Configuration.Configure().WithAddress(IPAddress.Loopback).WithPort(Ports.Free()).Build();
                smtp.MessageReceived += onMessage;
                lock (sessions)
                    sessions.Add(smtp);
                TcpClient back = new TcpClient();
                back.Connect(IPAddress.Loopback, smtp.Configuration.Port);
                relay(client, back, smtp);
                relay(back, client, smtp);
            }
        }

        void relay(TcpClient from, TcpClient to, SimpleSmtpServer smtp)
        {
            new Thread(() =>
            {
                try
                {
                    from.GetStream().CopyTo(to.GetStream());
                }
                catch (Exception)
                {
                }
                from.Dispose();
                to.Dispose();
                lock (sessions)
                    if (sessions.Remove(smtp))
                        smtp.Stop();
            }) { IsBackground = true }.Start();
        }

        void onMessage(object sender, MessageReceivedArgs e)
        {
            MimeMessage m = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(e.Message.Data)));
            Mail mail = new Mail
            {
                To = string.Join(", ", e.Message.ToAddresses.Select(a => a.Address)),
                Subject = m.Subject,
                Body = (m.TextBody ?? "").TrimEnd(),
            };
            lock (received)
                received.Add(mail);
            Console.WriteLine("mail to {0}: {1}\n{2}", mail.To, mail.Subject, mail.Body);
        }
    }
}
