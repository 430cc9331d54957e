// The collection service's proxy is the core's (DebitConnectCore.ws); the window's code names it ws.
global using ws = DebitConnectCore.ws;
