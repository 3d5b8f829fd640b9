/*
 * Resolves assemblies the runtime cannot find by loading them from manifest resources embedded in
 * the executing assembly. Attach hooks ResolveAssembly to the current AppDomain once. Each request
 * then checks a cache of names already known to be missing, then assemblies already loaded, then
 * the embedded resources. The static constructor fills two tables, so both exist before the first
 * resolve: one maps a lowercase assembly name to the resource holding its binary, the other to the
 * resource holding its optional debug symbols. Resources ending in .compressed are inflated into
 * memory before loading.
 */
namespace Costura
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Threading;

    static class AssemblyLoader
    {
        /// <summary>
        /// Guards nullCache, which ResolveAssembly reads and writes from whatever thread raised the
        /// resolve request.
        /// </summary>
        static readonly object nullCacheLock = new object();

        /// <summary>
        /// Keyed by the full display name from ResolveEventArgs.Name, not by the lowercase short
        /// names used in the tables below. No shown code removes an entry, so a name that failed
        /// once gets null from then on.
        /// </summary>
        static readonly Dictionary<string, bool> nullCache = new Dictionary<string, bool>();

        /// <summary>
        /// Maps a lowercase simple name (prefixed with the culture name for satellite assemblies)
        /// to a manifest resource name.
        /// </summary>
        static readonly Dictionary<string, string> assemblyNames = new Dictionary<string, string>();                                  
        /// <summary>
        /// Uses the same keys as assemblyNames. A name with no entry here is loaded without
        /// symbols.
        /// </summary>
        static readonly Dictionary<string, string> symbolNames = new Dictionary<string, string>();

        /// <summary>
        /// An int rather than a bool so that Attach can use Interlocked.Exchange on it. It stays 0
        /// until the first Attach.
        /// </summary>
        static int isAttached;

        /// <summary>
        /// Maps null to "", so a missing culture and the invariant culture (whose Name is "")
        /// compare as equal.
        /// </summary>
        static string CultureToString(System.Globalization.CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }
            return culture.Name;
        }

        /// <summary>
        /// Matches on simple name and culture only, ignoring case and version. It returns the first
        /// match in GetAssemblies order, so an already loaded assembly of a different version
        /// satisfies the request.
        /// </summary>
        static Assembly ReadExistingAssembly(AssemblyName name)
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            var assemblies = currentDomain.GetAssemblies();

            foreach (Assembly assembly in assemblies) {
                AssemblyName assemblyName = assembly.GetName();

                if (
                    String.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase)
                    &&
                    String.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase)
                   ) {
                    return assembly;
                }
            }
            return null;
        }

        static void CopyTo(Stream source, Stream destination)
        {
            var buffer = new byte[81920];
            int bytes;

            // Read returns 0 only at end of stream, so this copies in chunks of up to 81920 bytes
            // until the source is drained.
            while ((bytes = source.Read(buffer, 0, buffer.Length)) != 0)
            {
                destination.Write(buffer, 0, bytes);
            }
        }

        static Stream LoadStream(string fullname)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();

            // The inflated bytes go into a MemoryStream because ReadStream needs Length, which a
            // DeflateStream does not support. The resource and deflate streams are disposed on
            // return, while the MemoryStream is handed to the caller.
            if (fullname.EndsWith(".compressed"))
            {
                using (var stream = executingAssembly.GetManifestResourceStream(fullname))
                {
                    using (var compressStream = new DeflateStream(stream, CompressionMode.Decompress))
                    {
                        var memStream = new MemoryStream();
                        CopyTo(compressStream, memStream);
                        // Rewinds so the caller reads from the first byte rather than from the end
                        // left by the copy.
                        memStream.Position = 0;
                        return memStream;
                    }
                }
            }
            // Uncompressed path. GetManifestResourceStream returns null when no resource has this
            // name.
            return executingAssembly.GetManifestResourceStream(fullname);
        }

        static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;
            // An unknown key yields null, which ReadFromEmbeddedResources treats as not embedded.
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }
            return null;
        }

        static byte[] ReadStream(Stream stream)
        {
            // Sizes the buffer from Length, so the stream must be seekable. The MemoryStream from
            // the compressed path is.
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // Example: "ProfileUpdater" with a neutral culture becomes "profileupdater", which the
            // tables map to "costura.profileupdater.dll.compressed" and its .pdb counterpart. With
            // culture "de" the key would be "de.profileupdater", which has no entry.
            string resourceName = requestedAssemblyName.Name.ToLowerInvariant();
            // A neutral culture has an empty Name, so no prefix is added.
            if ((requestedAssemblyName.CultureInfo != null) && (!String.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name)))
            {
                string prefix = requestedAssemblyName.CultureInfo.Name + ".";
                resourceName = prefix + resourceName;
            }
            byte[] assemblyData;
            using (Stream assemblyStream = LoadStream(assemblyNames, resourceName))
            {
                if (assemblyStream == null)
                {
                    // Without a binary there is nothing to load, so symbols are not looked up at
                    // all.
                    return null;
                }
                assemblyData = ReadStream(assemblyStream);
            }
            using (Stream symbolsStream = LoadStream(symbolNames, resourceName))
            {
                if (symbolsStream != null)
                {
                    var pdbRawBytes = ReadStream(symbolsStream);
                    // Loads the image together with its symbol bytes. The using block still
                    // disposes the symbols stream on this return.
                    return Assembly.Load(assemblyData, pdbRawBytes);
                }
            }
            return Assembly.Load(assemblyData);
        }

        /// <summary>
        /// Resolution order: known misses, then already loaded assemblies, then embedded resources,
        /// and for retargetable names a last Assembly.Load by name.
        /// </summary>
        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            lock (nullCacheLock)
            {
                if (nullCache.ContainsKey(e.Name))
                {
                    return null;
                }
            }

            AssemblyName name = new AssemblyName(e.Name);

            Assembly existing = ReadExistingAssembly(name);
            if (existing != null)
            {
                return existing;
            }

            Assembly resource = ReadFromEmbeddedResources(assemblyNames, symbolNames, name);
            if (resource == null)
            {
                lock (nullCacheLock)
                {
                    // The miss is recorded before Assembly.Load below. If that load raises
                    // AssemblyResolve again for the same name, the check at the top returns null
                    // instead of recursing.
                    nullCache[e.Name] = true;
                }

                // An equality test, not a bit test: the fallback runs only when Retargetable is
                // the sole flag set.
                if (name.Flags == AssemblyNameFlags.Retargetable)
                {
                    return Assembly.Load(name);
                }
            }

            // Null here tells the runtime this handler could not supply the assembly.
            return resource;
        }

        public static void Attach()
        {
            // Exchange returns the previous value, so only the first caller, even among concurrent
            // ones, adds the handler.
            if (Interlocked.Exchange(ref isAttached, 1) == 1)
            {
                return;
            }
            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        }

        /// <summary>
        /// Each assemblyNames key needs a binary resource; a symbolNames entry is optional, and
        /// several libraries have none.
        /// </summary>
        static AssemblyLoader()
        {
            assemblyNames.Add("controlzex", "costura.controlzex.dll.compressed");
            symbolNames.Add("controlzex", "costura.controlzex.pdb.compressed");
            assemblyNames.Add("endorjalneriosdkdll", "costura.endorjalneriosdkdll.dll.compressed");
            symbolNames.Add("endorjalneriosdkdll", "costura.endorjalneriosdkdll.pdb.compressed");
            assemblyNames.Add("mahapps.metro", "costura.mahapps.metro.dll.compressed");
            assemblyNames.Add("mahapps.metro.iconpacks", "costura.mahapps.metro.iconpacks.dll.compressed");
            assemblyNames.Add("mahapps.metro.iconpacks.entypo", "costura.mahapps.metro.iconpacks.entypo.dll.compressed");
            symbolNames.Add("mahapps.metro.iconpacks.entypo", "costura.mahapps.metro.iconpacks.entypo.pdb.compressed");
            assemblyNames.Add("mahapps.metro.iconpacks.fontawesome", "costura.mahapps.metro.iconpacks.fontawesome.dll.compressed");
            symbolNames.Add("mahapps.metro.iconpacks.fontawesome", "costura.mahapps.metro.iconpacks.fontawesome.pdb.compressed");
            assemblyNames.Add("mahapps.metro.iconpacks.material", "costura.mahapps.metro.iconpacks.material.dll.compressed");
            symbolNames.Add("mahapps.metro.iconpacks.material", "costura.mahapps.metro.iconpacks.material.pdb.compressed");
            assemblyNames.Add("mahapps.metro.iconpacks.materiallight", "costura.mahapps.metro.iconpacks.materiallight.dll.compressed");
            symbolNames.Add("mahapps.metro.iconpacks.materiallight", "costura.mahapps.metro.iconpacks.materiallight.pdb.compressed");
            assemblyNames.Add("mahapps.metro.iconpacks.modern", "costura.mahapps.metro.iconpacks.modern.dll.compressed");
            symbolNames.Add("mahapps.metro.iconpacks.modern", "costura.mahapps.metro.iconpacks.modern.pdb.compressed");
            assemblyNames.Add("mahapps.metro.iconpacks.octicons", "costura.mahapps.metro.iconpacks.octicons.dll.compressed");
            symbolNames.Add("mahapps.metro.iconpacks.octicons", "costura.mahapps.metro.iconpacks.octicons.pdb.compressed");
            symbolNames.Add("mahapps.metro.iconpacks", "costura.mahapps.metro.iconpacks.pdb.compressed");
            assemblyNames.Add("mahapps.metro.iconpacks.simpleicons", "costura.mahapps.metro.iconpacks.simpleicons.dll.compressed");
            symbolNames.Add("mahapps.metro.iconpacks.simpleicons", "costura.mahapps.metro.iconpacks.simpleicons.pdb.compressed");
            symbolNames.Add("mahapps.metro", "costura.mahapps.metro.pdb.compressed");
            assemblyNames.Add("microsoft.web.helpers", "costura.microsoft.web.helpers.dll.compressed");
            assemblyNames.Add("microsoft.web.infrastructure", "costura.microsoft.web.infrastructure.dll.compressed");
            assemblyNames.Add("profileupdater", "costura.profileupdater.dll.compressed");
            symbolNames.Add("profileupdater", "costura.profileupdater.pdb.compressed");
            assemblyNames.Add("system.web.helpers", "costura.system.web.helpers.dll.compressed");
            assemblyNames.Add("system.web.razor", "costura.system.web.razor.dll.compressed");
            assemblyNames.Add("system.web.webpages.deployment", "costura.system.web.webpages.deployment.dll.compressed");
            assemblyNames.Add("system.web.webpages", "costura.system.web.webpages.dll.compressed");
            assemblyNames.Add("system.web.webpages.razor", "costura.system.web.webpages.razor.dll.compressed");
            assemblyNames.Add("system.windows.interactivity", "costura.system.windows.interactivity.dll.compressed");
        }
    }
}
