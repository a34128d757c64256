#!/usr/bin/env python3
"""Builds Assets/Resources/02_system/02_tables/tdb_struct.bytes from Assets/Tables/*.tsv.

Each TSV is one table named after its row class; the first line holds the column names and the
first column is the row id. The asset (read by ResourceFactory.LoadTables) is:
  bytes 0-31  version key (ASCII: the first 32 hex digits of the payload's SHA-256)
  bytes 32-35 Int32 little-endian length of the compressed payload
  bytes 36-   the payload, LZF-compressed
Payload (BinaryReader layout, read by TdbManager.LoadClassBinaryTable): Int32 table count; per table
its name (string), Int32 column count, per column its name (string) and type (byte 'i' Int32,
'f' Single, 's' string), Int32 row count, then the values row by row. A column is 'i' when every
value is an integer, 'f' when every value is a number, else 's'.
Usage: python3 tools/build_tables.py   (from any directory)
"""
import hashlib
import os
import re
import struct

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
SOURCE = os.path.join(ROOT, 'Assets', 'Tables')
TARGET = os.path.join(ROOT, 'Assets', 'Resources', '02_system', '02_tables', 'tdb_struct.bytes')


def write_string(out, text):
    data = text.encode('utf-8')
    n = len(data)
    while n >= 0x80:
        out.append((n & 0x7F) | 0x80)
        n >>= 7
    out.append(n)
    out += data


def column_type(values):
    if all(re.fullmatch(r'-?\d+', v) for v in values):
        return 'i'
    if all(re.fullmatch(r'-?\d+(\.\d+)?', v) for v in values):
        return 'f'
    return 's'


def read_table(path):
    with open(path, encoding='utf-8') as f:
        lines = [line.rstrip('\r\n') for line in f if line.strip()]
    columns = lines[0].split('\t')
    rows = [line.split('\t') for line in lines[1:]]
    for row in rows:
        if len(row) != len(columns):
            raise ValueError('%s: %d values for %d columns: %r' % (path, len(row), len(columns), row))
    return columns, rows


def build_payload():
    names = sorted(f[:-4] for f in os.listdir(SOURCE) if f.endswith('.tsv'))
    out = bytearray(struct.pack('<i', len(names)))
    for name in names:
        columns, rows = read_table(os.path.join(SOURCE, name + '.tsv'))
        types = [column_type([row[c] for row in rows]) for c in range(len(columns))]
        write_string(out, name)
        out += struct.pack('<i', len(columns))
        for column, kind in zip(columns, types):
            write_string(out, column)
            out.append(ord(kind))
        out += struct.pack('<i', len(rows))
        for row in rows:
            for value, kind in zip(row, types):
                if kind == 'i':
                    out += struct.pack('<i', int(value))
                elif kind == 'f':
                    out += struct.pack('<f', float(value))
                else:
                    write_string(out, value)
    return bytes(out)


def lzf_compress(data):
    """LZF: a control byte below 32 starts a literal run of control + 1 bytes; otherwise the top
    three bits hold length - 2 (7: one more length byte follows) and the low five bits with the next
    byte hold the distance back - 1."""
    out = bytearray()
    last_seen = {}
    literal_start = 0
    i = 0
    n = len(data)

    def flush_literals(end):
        for start in range(literal_start, end, 32):
            chunk = data[start:min(start + 32, end)]
            out.append(len(chunk) - 1)
            out.extend(chunk)

    while i + 2 < n:
        key = data[i:i + 3]
        ref = last_seen.get(key)
        last_seen[key] = i
        if ref is None or i - ref > 8192:
            i += 1
            continue
        length = 3
        limit = min(264, n - i)
        while length < limit and data[ref + length] == data[i + length]:
            length += 1
        flush_literals(i)
        distance = i - ref - 1
        coded = length - 2
        if coded < 7:
            out.append((coded << 5) | (distance >> 8))
        else:
            out.append((7 << 5) | (distance >> 8))
            out.append(coded - 7)
        out.append(distance & 0xFF)
        for j in range(i + 1, min(i + length, n - 2)):
            last_seen[data[j:j + 3]] = j
        i += length
        literal_start = i
    flush_literals(n)
    return bytes(out)


def main():
    payload = build_payload()
    packed = lzf_compress(payload)
    key = hashlib.sha256(payload).hexdigest()[:32].encode('ascii')
    os.makedirs(os.path.dirname(TARGET), exist_ok=True)
    with open(TARGET, 'wb') as f:
        f.write(key + struct.pack('<i', len(packed)) + packed)
    print('%s: %d bytes of tables, %d compressed' % (os.path.relpath(TARGET, ROOT), len(payload), len(packed)))


if __name__ == '__main__':
    main()
