namespace NtOrigin { class ZZ {} }
