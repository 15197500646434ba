/*
 * Event arguments that carry one text message, fixed when the object is built.
 */
using System;

namespace DRAREZA.GIS.GisInterfaceIpc.Server
{
    public class ServiceFactoryMessageEventArg : EventArgs
    {
        public ServiceFactoryMessageEventArg(string message)
        {
            // The message is stored as given, with no null check.
            Message = message;
        }

        public string Message { get; private set; }
    }
}
