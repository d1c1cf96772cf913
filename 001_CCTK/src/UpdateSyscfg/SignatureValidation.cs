/*
 * Checks files in two ways: it compares a file's hash with an expected value, and it inspects the
 * file's Authenticode signatures. For the vendor check a signature counts only if its certificate
 * chain builds, with expiry ignored. The certificate subject is then split on unquoted commas into
 * key/value pairs and matched against a fixed list of accepted CN values. An ExternalException
 * while reading signatures is logged and treated as a negative answer; other exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace CCTK.UpdateSyscfg
{
    class TorritixSignatureValidation{
        public TorritixSignatureValidation()
        {
        }
    }
    
    public static class VerificationProvider {
        /// <summary>
        /// Accepted CN values. A CN passes only when it equals one of them, ignoring case, so a CN
        /// with extra text around the name fails.
        /// </summary>
        private static List<KeyValuePair<string, string>> attributesTorritixSigned = new List<KeyValuePair<string, string>>{
                new KeyValuePair<string, string>("CN", "Torritix"),
                new KeyValuePair<string, string>("CN", "Torritix Inc"),
                new KeyValuePair<string, string>("CN", "Torritix Inc."),
                new KeyValuePair<string, string>("CN", "Torritix Technologies Inc."),
                new KeyValuePair<string, string>("CN", "Torritix Technologies Inc")
            };

        private static IReadOnlyDictionary<string, List<string>> ParseCertificate(X509Certificate2 certificate) {
            // Builds a multimap from the subject: "CN=A, O=B, CN=C" gives CN -> [A, C] and O ->
            // [B]. Keys and values are trimmed, and any piece with no '=' or with more than one is
            // dropped. Quote characters stay part of the value.
            Dictionary<string, List<string>> attrs = new Dictionary<string, List<string>>();

            foreach (var parsedAttr in SplitSubject(certificate.Subject)
                .Select(item => item.Split('='))
                .Where(items => items.Length == 2)) {

                string key = parsedAttr[0].Trim();
                string value = parsedAttr[1].Trim();
                if (attrs.ContainsKey(key)) {
                    attrs[key].Add(value);
                } else {
                    attrs.Add(key, new List<string>() { value });
                }
            }

            return attrs;
        }

        private static List<string> SplitSubject(string subject) {
            // Splits on commas outside double quotes and keeps the quotes. For example, CN=X,
            // O="Y, Z" gives two parts, the second starting with a space that ParseCertificate
            // trims. An empty subject yields one empty part.
            var parts = new List<string>();
            var current = new System.Text.StringBuilder();
            bool quoted = false;
            foreach (char c in subject) {
                if (c == '"') {
                    quoted = !quoted;
                }
                if (c == ',' && !quoted) {
                    parts.Add(current.ToString());
                    current.Clear();
                } else {
                    current.Append(c);
                }
            }
            parts.Add(current.ToString());
            return parts;
        }
        
        private static bool IsChainValid(X509Certificate2 certificate) {
            if (certificate == null) {
                return false;
            }

            using (var chain = new X509Chain()) {
                // IgnoreNotTimeValid lets a certificate that has expired or is not yet valid still
                // pass; any other chain error makes Build return false.
                chain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreNotTimeValid;
                return chain.Build(certificate);
            }
        }

        private static bool Exist(string path, Predicate<IReadOnlyDictionary<string, List<string>>> predicate) {
            if (predicate == null) {
                throw new ArgumentNullException("Invalid predicate");
            }

            // Returns true at the first signature whose chain builds and whose parsed subject is
            // non-empty and satisfies the predicate. Signatures that fail are skipped rather than
            // ending the check.
            try {
                var authenticode = new Authenticode(path);

                foreach (var info in authenticode.GetSigningInfo()) {
                    if (!IsChainValid(info.Certificate)) {
                        continue;
                    }

                    IReadOnlyDictionary<string, List<string>> parsedAttrs = ParseCertificate(info.Certificate);
                    if (parsedAttrs.Count() > 0 && predicate.Invoke(parsedAttrs)) {
                        return true;
                    }
                }

                return false;
            } catch (Exception e) {
                Trace.WriteLine(e);
                // ExternalException is the base of COM and Win32 exceptions; here such a failure
                // means "not found" rather than an error.
                if (e is ExternalException) {
                    return false;
                }
                throw;
            }
        }

        public static bool VerifyHash(string path, string hashValue, HashType hashType) {
            // A blank path or hash throws ArgumentNullException, a missing file throws
            // ArgumentException, and an unlisted HashType throws NotImplementedException.
            if (String.IsNullOrWhiteSpace(path)) {
                throw new ArgumentNullException("path");
            }
            if (String.IsNullOrWhiteSpace(hashValue)) {
                throw new ArgumentNullException("hashValue");
            }
            if (!File.Exists(path)) {
                throw new ArgumentException("File '" + path + "' does not exists");
            }

            switch (hashType) {
                case HashType.MD5:
                    return HashProvider<MD5CryptoServiceProvider>.Verify(hashValue, path); ;
                case HashType.SHA1:
                    return HashProvider<SHA1CryptoServiceProvider>.Verify(hashValue, path); ;
                case HashType.SHA256:
                    return HashProvider<SHA256CryptoServiceProvider>.Verify(hashValue, path); ;
                case HashType.SHA384:
                    return HashProvider<SHA384CryptoServiceProvider>.Verify(hashValue, path); ;
                case HashType.SHA512:
                    return HashProvider<SHA512CryptoServiceProvider>.Verify(hashValue, path); ;
                default:
                    throw new NotImplementedException("Invalid hashType");
            }
        }

        public static bool IsSigned(string path) {
            try {
                bool signed = false;
                var authenticode = new Authenticode(path);
                // Counts signatures without checking chains or subjects, so a file with any
                // Authenticode signature returns true.
                if (authenticode.GetSigningInfo().Count() > 0) {
                    signed = true;
                }

                return signed;
            } catch (Exception e) {
                Trace.WriteLine(e);
                if (e is ExternalException) {
                    return false;
                }
                throw;
            }
        }
        
        public static bool IsTorritixSigned(string path) {
            // The predicate accepts a subject when a key equal to "CN", ignoring case, holds one
            // of the accepted names.
            return Exist(path, parsedAttrs => {
                foreach(var expected in attributesTorritixSigned){
                    if(parsedAttrs.Any(attr => attr.Key.ToUpperInvariant().Equals(expected.Key.ToUpperInvariant()) && attr.Value.Contains(expected.Value, StringComparer.OrdinalIgnoreCase))) {
                        return true;
                    }
                }
                return false;
            });
        }
    }
}
