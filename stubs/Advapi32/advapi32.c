/* Stand-in for the Windows service manager's SetServiceStatus (advapi32.dll) so a service that
   reports its state through it can run under mono-service: there is no service manager to tell,
   so the call is accepted and reports success. PrivaRen.exe.config maps advapi32.dll here
   with a <dllmap>; built by PrivaRen.csproj (gcc -shared -fPIC). */
int SetServiceStatus(void *handle, void *serviceStatus)
{
    (void)handle;
    (void)serviceStatus;
    return 1;
}
