using System;
using System.Runtime.InteropServices;

[assembly: Guid("f25df563-f58b-42d1-8203-b29b3ba5ea5c")]
